// The start: the host's part that the engine would play. It sets the settings, builds the objects a
// scene would hold (Scene.cs), runs the frame loop at about 30 frames a second and takes typed
// commands (Commands.cs), one a line, at the start of a frame.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		EngineHost.playerPrefsPath = args.Length > 0 ? args[0] : "player.prefs";
		Scene.Build();

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
			lines.Add("quit");
		}) { IsBackground = true };
		reader.Start();

		const float frame = 1f / 30f;
		Stopwatch clock = Stopwatch.StartNew();
		while (!EngineHost.quitRequested)
		{
			long start = clock.ElapsedMilliseconds;
			if (lines.TryTake(out string command))
			{
				try
				{
					if (!Commands.Run(command))
						return 0;
				}
				catch (Exception e)
				{
					// As the engine does with an error in a handler: logged, and the game goes on.
					UnityEngine.Debug.LogError(e.InnerException ?? e);
				}
			}
			EngineHost.Frame(frame);
			int rest = (int)(frame * 1000) - (int)(clock.ElapsedMilliseconds - start);
			if (rest > 0)
				Thread.Sleep(rest);
		}
		return 0;
	}
}
