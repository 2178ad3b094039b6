// Stand-in for the Unity engine's MonoBehaviour, coroutines, yield instructions and script attributes.
// Unity messages (Awake, Start, Update, OnDestroy) are found by reflection; this class declares none.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>Runs the routine up to its first yield now; the host's frames run the rest.
		/// On an inactive object it logs an error and returns null, as Unity does.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			EngineHost.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.coroutines)
				if (ReferenceEquals(c.owner, this))
					c.done = true;
		}

		/// <summary>Calls the named parameterless method (any access) after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add((this, methodName, Time.time + time));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int resumeFrame;
		Func<bool> ready;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		/// <summary>Called once per frame: stops with a destroyed or inactive owner, else steps when its wait is over.</summary>
		internal void Tick()
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
				done = true;
			else if (!done && Time.frameCount >= resumeFrame && (ready == null || ready()))
				Step();
		}

		internal void Step()
		{
			resumeFrame = Time.frameCount + 1;
			ready = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				try
				{
					if (!e.MoveNext())
					{
						stack.Pop();
						continue;
					}
				}
				catch (Exception ex)
				{
					Debug.LogError(ex);
					break;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w)
				{
					float until = Time.time + w.seconds;
					ready = () => Time.time >= until;
				}
				else if (y is CustomYieldInstruction custom)
					ready = () => !custom.keepWaiting;
				else if (y is Coroutine other)
					ready = () => other.done;
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
