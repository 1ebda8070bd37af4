// Stand-in for DOTween's shortcut, settings and sequence extension methods (DG.Tweening).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// Kills every tween of the target (complete: jumps each to its end first); returns how many.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return DOScale(t, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
		}

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.position, v => t.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return To(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return To(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
		{
			return To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, true, endValue, duration, mode);
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, false, endValue, duration, mode);
		}

		// Shakes the local rotation by punch, swinging back and forth (vibrato swings, the backward ones scaled by
		// elasticity) with a fading amplitude, and ends where it started.
		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 s = t.localRotation.eulerAngles;
				return k =>
				{
					float w = (float)Math.Sin(k * vibrato * Math.PI) * (1 - k);
					if (w < 0) w *= elasticity;
					t.localRotation = Quaternion.Euler(s.x + punch.x * w, s.y + punch.y * w, s.z + punch.z * w);
				};
			});
		}

		public static Tweener DOColor(this Material m, Color endValue, float duration)
		{
			return To(m, () => m.color, c => m.color = c, endValue, duration);
		}

		public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
		{
			return To(r, () => r.color, c => r.color = c, endValue, duration);
		}

		public static Tweener DOColor(this Image i, Color endValue, float duration)
		{
			return To(i, () => i.color, c => i.color = c, endValue, duration);
		}

		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
		{
			return Fade(r, () => r.color, c => r.color = c, endValue, duration);
		}

		public static Tweener DOFade(this Image i, float endValue, float duration)
		{
			return Fade(i, () => i.color, c => i.color = c, endValue, duration);
		}

		public static Tweener DOFade(this Text text, float endValue, float duration)
		{
			return Fade(text, () => text.color, c => text.color = c, endValue, duration);
		}

		public static Tweener DOFade(this AudioSource a, float endValue, float duration)
		{
			// The end volume is not clamped here, unlike DOTween, which limits it to 0 to 1.
			return To(a, () => a.volume, v => a.volume = v, endValue, duration);
		}

		// Euler angles go from the current ones: by the shortest way (Fast), literally to endValue (FastBeyond360,
		// may turn more than 360 degrees), or by endValue added (WorldAxisAdd).
		static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 s = (local ? t.localRotation : t.rotation).eulerAngles;
				// WorldAxisAdd adds end to the Euler angles component by component here, unlike
				// DOTween, which turns about the world axes as Transform.Rotate does in world
				// space; the two differ once the start has a turn on another axis.
				Vector3 e = mode == RotateMode.WorldAxisAdd ? new Vector3(s.x + end.x, s.y + end.y, s.z + end.z)
					: mode == RotateMode.FastBeyond360 ? end
					: new Vector3(s.x + Shortest(s.x, end.x), s.y + Shortest(s.y, end.y), s.z + Shortest(s.z, end.z));
				return k =>
				{
					Quaternion q = Quaternion.Euler(s.x + (e.x - s.x) * k, s.y + (e.y - s.y) * k, s.z + (e.z - s.z) * k);
					if (local) t.localRotation = q; else t.rotation = q;
				};
			});
		}

		static float Shortest(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}

		static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
		{
			return new Tweener(target, duration, () => { float s = get(); return k => set(s + (end - s) * k); });
		}

		static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 s = get();
				return k => set(new Vector3(s.x + (end.x - s.x) * k, s.y + (end.y - s.y) * k, s.z + (end.z - s.z) * k));
			});
		}

		static Tweener To(UnityEngine.Object target, Func<Color> get, Action<Color> set, Color end, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color s = get();
				return k => set(new Color(s.r + (end.r - s.r) * k, s.g + (end.g - s.g) * k, s.b + (end.b - s.b) * k, s.a + (end.a - s.a) * k));
			});
		}

		static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float end, float duration)
		{
			return To(target, () => get().a, a => { Color c = get(); c.a = a; set(c); }, end, duration);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// loops: -1 repeats forever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		// true: plays on unscaled time (runs while Time.timeScale is 0).
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.independentUpdate = isIndependentUpdate;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			return s.Place(s.duration, t);
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			return s.Place(s.lastAt, t);
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			return s.Place(atPosition, t);
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.duration += interval;
			return s;
		}

		public static Sequence PrependInterval(this Sequence s, float interval)
		{
			for (int i = 0; i < s.items.Count; i++)
				s.items[i] = (s.items[i].at + interval, s.items[i].tween, s.items[i].callback);
			s.lastAt += interval;
			s.duration += interval;
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.items.Add((s.duration, null, callback));
			return s;
		}
	}

	public static class TweenExtensions
	{
		// complete: jumps to the end and calls OnComplete first (not for endless loops, as in DOTween).
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t.killed) return;
			if (complete && t.loops >= 0)
			{
				t.Goto(t.Length(true));
				t.Finish();
			}
			t.killed = true;
		}

		public static float Duration(this Tween t, bool includeLoops = true)
		{
			return t.Length(includeLoops);
		}
	}
}
