// Stand-in for the Unity engine's Application and Debug: not the editor; URLs and log lines go to
// standard error; Quit asks the host to stop.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }
		public static void Quit() { EngineHost.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + (message ?? "Null")); }
	}
}
