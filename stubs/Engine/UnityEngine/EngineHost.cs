// Stand-in for the Unity engine's player loop, Time and Input: the host program drives the frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>The frame loop that Unity would run; the host calls Frame (or RunUntil).</summary>
	public static class EngineHost
	{
		/// <summary>Raised once a frame after coroutines (tweens advance here).</summary>
		public static event Action onFrame;
		/// <summary>File PlayerPrefs are loaded from and saved to; null keeps them in memory only.</summary>
		public static string playerPrefsPath;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs one frame: Start, Update, due Invokes, coroutines, onFrame, then pending Destroys.</summary>
		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && !b.destroyed && b.isActiveAndEnabled)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && !b.destroyed && b.isActiveAndEnabled)
					Send(b, "Update");
			foreach (var call in invokes.ToArray())
				if (call.time <= Time.time)
				{
					invokes.Remove(call);
					if (!call.target.destroyed)
						Send(call.target, call.method);
				}
			foreach (Coroutine c in coroutines.ToArray())
				c.Tick();
			coroutines.RemoveAll(c => c.done);
			onFrame?.Invoke();
			keysDown.Clear();
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
		}

		/// <summary>Runs frames of 1/30 s, sleeping a few ms between them, until done() or the real-time cap.</summary>
		public static bool RunUntil(Func<bool> done, float maxRealSeconds = 10f)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed.TotalSeconds < maxRealSeconds)
			{
				Frame(1f / 30f);
				Thread.Sleep(5);
			}
			return done();
		}

		/// <summary>The key is down (Input.GetKeyDown) during the next frame.</summary>
		public static void pressKey(KeyCode key) { keysNext.Add(key); }

		/// <summary>Destroys every object now and clears time, keys, invokes, coroutines and the quit flag.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent is null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			keysDown.Clear();
			keysNext.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			quitRequested = false;
			PlayerPrefs.Forget();
			DG.Tweening.DOTween.clear();
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines)
				if (!c.owner.gameObject.activeInHierarchy)
					c.done = true;
		}

		/// <summary>The most derived parameterless method of that name, whatever its access.</summary>
		static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a message if the behaviour has it; an exception is logged, as Unity does, and the loop goes on.
		/// A message returning IEnumerator (e.g. IEnumerator Start) runs as a coroutine.</summary>
		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null)
				return;
			try
			{
				if (m.Invoke(b, null) is System.Collections.IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				go.transform.SetParent(null, false);
				go.destroyed = go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else
			{
				var c = (Component)o;
				if (c is MonoBehaviour b && b.awoken)
					Send(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Gives each still-null public GameObject/Component field a blank child named after the field, as a
		/// loaded scene would have it. Prefab fields, lists, abstract types, managers/singletons (the host makes those)
		/// and the component's own type are left alone; the blank children's fields follow the same rule down to depth 3.</summary>
		internal static void FillBlankFields(Component c, int depth)
		{
			if (depth >= 3)
				return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || t.IsAbstract
					|| (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
					|| t == c.GetType() || t == f.DeclaringType || IsManager(t))
					continue;
				var child = new GameObject(f.Name);
				child.transform.SetParent(c.transform, false);
				f.SetValue(c, t == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(t) ? child.transform : (object)child.AddComponent(t, depth + 1));
			}
		}

		static bool IsManager(Type t)
		{
			for (Type b = t; b != null; b = b.BaseType)
				if (b.Name.EndsWith("Manager") || b.IsGenericType && b.GetGenericTypeDefinition().Name == "Singleton`1")
					return true;
			return false;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
	}
}
