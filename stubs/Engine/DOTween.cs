// Stand-in for DOTween (DG.Tweening), the tweening library: tweens advance on the engine stand-in's frame loop
// (EngineHost.onFrame, by Time.deltaTime); after the delay the setter gets the eased value, then loops, then OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
	public struct NoOptions { }
	public struct FloatOptions { }
	public struct VectorOptions { }
	public struct ColorOptions { }
}

namespace DG.Tweening.Core
{
	/// <summary>Tweens one value from what the getter gives at start-up (after the delay) to the end value.</summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener
	{
		private readonly DOGetter<T1> getter;
		private readonly DOSetter<T1> setter;
		private readonly Func<T1, T1, float, T1> lerp;
		private T1 startValue, endValue;
		/// <summary>When set, the end value is an amount added to the start value.</summary>
		internal Func<T1, T1, T1> relative;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration, Func<T1, T1, float, T1> lerp)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
		}

		internal override bool gone
		{
			get { return base.gone || setter.Target is UnityEngine.Object o && o == null; }
		}

		internal override void startup()
		{
			startValue = getter();
			if (relative != null)
				endValue = relative(startValue, endValue);
		}

		internal override void setAt(float position)
		{
			setter(lerp(startValue, endValue, position));
		}

		internal override void setEnd(bool atStart)
		{
			setter(atStart ? startValue : endValue);
		}
	}
}

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public enum Ease { Linear, InSine, OutSine, OutQuad, InExpo, OutExpo, OutBack }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast, LocalAxisAdd }

	public abstract class Tween
	{
		internal object target;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool active = true, started;
		/// <summary>The sequence that plays this tween, if it was appended to one.</summary>
		internal Sequence owner;

		internal virtual bool gone
		{
			get { return target is UnityEngine.Object o && o == null; }
		}

		/// <summary>Advances by dt: returns the time left over once finished, or -1 while still running.</summary>
		internal float step(float dt)
		{
			if (!started)
			{
				delay -= dt;
				if (delay > 0)
					return -1;
				dt = -delay;
				started = true;
				startup();
			}
			float left = advance(dt);
			if (left >= 0)
				finish();
			return left;
		}

		/// <summary>Jumps to the end and calls OnComplete.</summary>
		internal void complete()
		{
			if (!active)
				return;
			if (!started)
			{
				started = true;
				startup();
			}
			end();
			finish();
		}

		private void finish()
		{
			active = false;
			if (onComplete != null)
				onComplete();
		}

		internal virtual void startup() { }
		internal abstract float advance(float dt);
		internal abstract void end();
	}

	public abstract class Tweener : Tween
	{
		internal float duration, elapsed;

		internal override float advance(float dt)
		{
			elapsed += dt;
			float total = duration * loops;
			if (duration <= 0 || loops >= 0 && elapsed >= total)
			{
				end();
				return duration <= 0 ? dt : elapsed - total;
			}
			int loop = (int)(elapsed / duration);
			float position = elapsed / duration - loop;
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
				position = 1 - position;
			setAt(evaluate(ease, position));
			return -1;
		}

		/// <summary>A finished yoyo with an even number of loops ends where it started.</summary>
		internal override void end()
		{
			setEnd(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0);
		}

		internal abstract void setAt(float position);
		internal abstract void setEnd(bool atStart);

		private static float evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				case Ease.OutBack: float s = t - 1; return 1 + s * s * (2.70158f * s + 1.70158f);
				default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	/// <summary>Plays its appended tweens one after the other.</summary>
	public sealed class Sequence : Tween
	{
		internal readonly List<Tween> items = new List<Tween>();
		private int index;

		internal Sequence() { }

		/// <summary>
		/// A sequence's own ease is never applied here, whereas DOTween eases a sequence's whole
		/// timeline by its SetEase.
		/// </summary>
		internal override float advance(float dt)
		{
			for (; index < items.Count; index++)
			{
				Tween item = items[index];
				if (!item.active || item.gone)
				{
					item.active = false;
					continue;
				}
				dt = item.step(dt);
				if (dt < 0)
					return -1;
			}
			return dt;
		}

		internal override void end()
		{
			for (; index < items.Count; index++)
				items[index].complete();
		}
	}

	public static class DOTween
	{
		private static readonly List<Tween> running = new List<Tween>();

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return make<int, NoOptions>(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * f));
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return make<float, FloatOptions>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
		}

		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return make<Vector2, VectorOptions>(getter, setter, endValue, duration, (a, b, f) => new Vector2(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return make<Vector3, VectorOptions>(getter, setter, endValue, duration, lerp);
		}

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return make<Color, ColorOptions>(getter, setter, endValue, duration,
				(a, b, f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f));
		}

		public static Sequence Sequence()
		{
			return add(new Sequence());
		}

		/// <summary>Completes every running tween now (end value, then OnComplete); infinite loops keep running.</summary>
		public static int CompleteAll(bool withCallbacks = false)
		{
			int count = 0;
			foreach (Tween t in running.ToArray())
			{
				if (!t.active || t.owner != null || t.loops < 0)
					continue;
				guard(t, t.complete);
				count++;
			}
			return count;
		}

		internal static Vector3 lerp(Vector3 a, Vector3 b, float f)
		{
			return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
		}

		/// <summary>Marks the object a shortcut tween works on (for DOKill, and to stop when it is destroyed).</summary>
		internal static T on<T>(this T tween, object target) where T : Tween
		{
			tween.target = target;
			return tween;
		}

		internal static TweenerCore<T, T, TOptions> make<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			return add(new TweenerCore<T, T, TOptions>(getter, setter, endValue, duration, lerp));
		}

		/// <summary>Kills (or completes) the running tweens whose target is the given object.</summary>
		internal static int kill(object target, bool complete)
		{
			int count = 0;
			foreach (Tween t in running.ToArray())
			{
				if (!t.active || t.owner != null || !ReferenceEquals(t.target, target))
					continue;
				t.Kill(complete);
				count++;
			}
			return count;
		}

		internal static void guard(Tween t, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				t.active = false;
				UnityEngine.Debug.LogError("Tween killed after an exception: " + e);
			}
		}

		/// <summary>Drops every running tween (the host's Reset).</summary>
		internal static void clear()
		{
			running.Clear();
			EngineHost.onFrame -= update;
		}

		private static T add<T>(T t) where T : Tween
		{
			running.Add(t);
			EngineHost.onFrame -= update;
			EngineHost.onFrame += update;
			return t;
		}

		/// <summary>Tweens made during this frame's update first move on the next frame.</summary>
		private static void update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in running.ToArray())
			{
				if (!t.active || t.owner != null)
					continue;
				if (t.gone)
					t.active = false;
				else
					guard(t, () => t.step(dt));
			}
			running.RemoveAll(t => !t.active || t.owner != null);
			if (running.Count == 0)
				EngineHost.onFrame -= update;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		/// <summary>loops -1 repeats forever.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		/// <summary>The tween stops running on its own and plays after the sequence's previous ones.</summary>
		public static Sequence Append(this Sequence s, Tween t)
		{
			t.owner = s;
			s.items.Add(t);
			return s;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween without OnComplete, or with complete it first jumps to the end and calls it.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (complete)
				DOTween.guard(t, t.complete);
			t.active = false;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).on(target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localPosition.x, x => { Vector3 p = target.localPosition; target.localPosition = new Vector3(x, p.y, p.z); }, endValue, duration).on(target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localPosition.y, y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration).on(target);
		}

		/// <summary>LocalAxisAdd adds the angles to the current local ones; Fast goes to them.</summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// Fast lerps each Euler angle straight to its end value, so going from 350 to 10
			// degrees turns 340 degrees back; DOTween's Fast wraps each axis to take the 20-degree
			// way.
			TweenerCore<Vector3, Vector3, VectorOptions> t = DOTween.To(() => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration);
			if (mode == RotateMode.LocalAxisAdd)
				t.relative = (start, add) => new Vector3(start.x + add.x, start.y + add.y, start.z + add.z);
			return t.on(target);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			if (mode == RotateMode.LocalAxisAdd)
				return target.DOLocalRotate(endValue, duration, mode);
			return DOTween.To(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration).on(target);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).on(target);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>Moves to the end position in numJumps hops of height jumpPower.</summary>
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			// Each hop here is an absolute sine arc laid on a single linear move; DOTween builds
			// the hops from yoyo-looped eased Y tweens and also takes a snapping argument.
			Tweener move = DOTween.make<Vector3, VectorOptions>(() => target.position, x => target.position = x, endValue, duration,
				(a, b, f) =>
				{
					Vector3 p = DOTween.lerp(a, b, f);
					return new Vector3(p.x, p.y + jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * f)), p.z);
				});
			return DOTween.Sequence().on(target).Append(move.SetEase(Ease.Linear).on(target));
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.kill(target, complete);
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return DOTween.To(() => target.volume, x => target.volume = x, endValue, duration).on(target);
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return DOTween.To(() => target.color, x => target.color = x, endValue, duration).on(target);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.To(() => target.color.a, a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, endValue, duration).on(target);
		}
	}
}
