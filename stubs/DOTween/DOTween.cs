// Stand-in for DOTween (DG.Tweening): the tween engine, its types and the hidden object whose Update drives every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only six eases exist in this stub, whereas DOTween's Ease also has Unset, the Sine, Expo,
	/// Elastic, Bounce and other curves and more, so an ease outside this list does not compile
	/// here, and the numeric values differ from DOTween's.
	/// </summary>
	public enum Ease { Linear, OutQuad, OutQuart, OutBack, InCubic, InCirc }

	public enum LoopType { Restart, Yoyo, Incremental }

	/// <summary>
	/// This stub lacks DOTween's LocalAxisAdd rotate mode.
	/// </summary>
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent driver;

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			Add(s);
			return s;
		}

		// Every new tween plays at once; the driver object is made on first use (again after the host destroyed it,
		// which also ends the tweens of that run).
		internal static void Add(Tween t)
		{
			if (driver == null)
			{
				if ((object)driver != null)
					tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				go.hideFlags = HideFlags.HideInHierarchy;
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		/// <summary>
		/// Internal in this stub, unlike DOTween's public DOTween.Kill(target, complete), which
		/// game code can call and which likewise returns how many tweens it killed.
		/// </summary>
		internal static int Kill(UnityEngine.Object target, bool complete)
		{
			int killed = 0;
			foreach (Tween t in tweens.ToArray())
				if (!t.killed && !t.inSequence && (object)t.target == target)
				{
					t.Kill(complete);
					killed++;
				}
			return killed;
		}

		internal static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || t.inSequence)
					continue;
				if (t.TargetGone)
				{
					t.killed = true;
					continue;
				}
				if (t.waitFrame)
				{
					t.waitFrame = false;
					continue;
				}
				t.elapsed += t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.loops < 0 && t.loopType != LoopType.Incremental && t.duration > 0 && t.elapsed > 2 * t.duration)
					t.elapsed -= 2 * t.duration;
				if (t.Goto(t.elapsed))
					t.Finish();
			}
			tweens.RemoveAll(t => t.killed || t.inSequence);
		}

		internal static float Evaluate(Ease ease, float p)
		{
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.OutQuart: { float q = 1 - p; return 1 - q * q * q * q; }
				case Ease.OutBack: { const float s = 1.70158f; float q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
				case Ease.InCubic: return p * p * p;
				case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - p * p);
				default: return p * (2 - p); // OutQuad, DOTween's default
			}
		}
	}

	// DOTween's own component: lives on the hidden "[DOTween]" object.
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Update();
		}
	}

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool independentUpdate, killed, started, inSequence, waitFrame, completeSeen;
		internal UnityEngine.Object target;
		internal TweenCallback onComplete;

		internal bool TargetGone { get { return (object)target != null && target == null; } }

		internal float Length(bool includeLoops)
		{
			if (!includeLoops) return duration;
			return loops < 0 ? (inSequence ? duration : float.PositiveInfinity) : duration * loops;
		}

		// Shows the tween at time t after its start (loops included); true once it is past its end.
		internal bool Goto(float t)
		{
			if (!started)
			{
				started = true;
				Startup();
			}
			int count = loops < 0 && !inSequence ? int.MaxValue : Math.Max(loops, 1);
			int loop = duration > 0 ? (int)Math.Min(t / duration, count) : count;
			bool done = loop >= count;
			float p = done ? 1 : (t - loop * duration) / duration;
			Render(done ? count - 1 : loop, p);
			return done;
		}

		internal void Finish()
		{
			killed = true;
			if (onComplete != null)
				UnityEngine.Hosting.Engine.Guard(() => onComplete());
		}

		internal abstract void Startup();
		internal abstract void Render(int loop, float p);
	}

	public class Tweener : Tween
	{
		readonly Func<Action<float>> startup;
		Action<float> apply;

		// startup reads the target's current value and returns what sets the value at a point (0 start, 1 end,
		// beyond for incremental loops).
		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
		{
			this.target = target;
			this.duration = duration;
			this.startup = startup;
			DOTween.Add(this);
		}

		internal override void Startup()
		{
			apply = startup();
		}

		internal override void Render(int loop, float p)
		{
			bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
			float e = DOTween.Evaluate(ease, back ? 1 - p : p);
			apply(loopType == LoopType.Incremental ? loop + e : e);
		}
	}

	public sealed class Sequence : Tween
	{
		internal readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
		internal float lastAt;
		float lastLocal = -1;
		int lastLoop;

		internal Sequence()
		{
			ease = Ease.Linear;
			waitFrame = true;
		}

		internal override void Startup() { }

		internal override void Render(int loop, float p)
		{
			bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
			float local = (back ? 1 - p : p) * duration;
			if (loop != lastLoop)
			{
				lastLoop = loop;
				lastLocal = back ? float.MaxValue : -1;
			}
			// Children not reached yet go back to their start, latest first, then the reached ones play in order.
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].tween != null && items[i].tween.started && local < items[i].at)
				{
					items[i].tween.Goto(0);
					items[i].tween.completeSeen = false;
				}
			float from = lastLocal;
			lastLocal = local;
			foreach (var item in items.ToArray())
			{
				if (killed) return;
				if (local < item.at) continue;
				if (item.callback != null)
				{
					if (item.at > from)
						UnityEngine.Hosting.Engine.Guard(() => item.callback());
					continue;
				}
				Tween t = item.tween;
				if (t.killed) continue;
				if (t.TargetGone)
				{
					t.killed = true;
					continue;
				}
				bool end = t.Goto(local - item.at);
				if (end && !t.completeSeen && t.onComplete != null)
					UnityEngine.Hosting.Engine.Guard(() => t.onComplete());
				t.completeSeen = end;
			}
		}

		internal Sequence Place(float at, Tween t)
		{
			t.inSequence = true;
			items.Add((at, t, null));
			lastAt = at;
			duration = Math.Max(duration, at + t.Length(true));
			return this;
		}
	}
}
