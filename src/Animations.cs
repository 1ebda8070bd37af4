/*
 * Coroutine tweens for Unity transforms and UI text, exposed as extension methods on MonoBehaviour
 * and Text. Each public method picks a start value and a transition function, then starts
 * MoveObject, ResizeObject, ScoreTo or WiggleObject on the target. Those loops advance a 0-to-1
 * progress by frame time and apply the transition every frame. The rotate transitions keep objects
 * on the RADIUS circle around the local origin, using the same clockwise-from-top layout as
 * GetCirclePosition.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class Animations
{
	/// <summary>
	/// Matches Mathf.Lerp and the scalar easings, so RotateTransition can ease an angle with any of
	/// them.
	/// </summary>
	private delegate float FloatTransition(float start, float end, float time);

	private delegate Vector2 VectorTransition(Vector2 startPos, Vector2 endPos, float time);

	public const float RADIUS = 540f;

	public const float animationTime = 0.6f;

	public const DG.Tweening.Ease MenuScrollEase = DG.Tweening.Ease.OutQuart;

	public const float FirstBounce = 1f / 2.75f;

	/// <summary>
	/// Every running WiggleObject loop reads this each frame, so setting it false ends all wiggles
	/// at once; Wiggle sets it back to true.
	/// </summary>
	public static bool wiggle = true;

	/// <summary>
	/// Overshoots e slightly before settling; t=1 gives shifted=0, so eased=1 and the result is
	/// exactly e.
	/// </summary>
	static float EaseOutBack(float s, float e, float t)
	{
		float shifted = t - 1f;
		float overshoot = 1.70158f;
		float eased = Mathf.Pow(shifted, 2f) * ((overshoot + 1f) * shifted + overshoot) + 1f;
		return s * (1f - eased) + e * eased;
	}

	/// <summary>
	/// The eased value dips below 0 before reaching 1 at t=1. For example, t=0.5 gives
	/// 0.25*(1.35079-1.70158) ≈ -0.088, so the value first moves away from e.
	/// </summary>
	static Vector2 EaseInBack(Vector2 s, Vector2 e, float t)
	{
		float overshoot = 1.70158f;
		float eased = Mathf.Pow(t, 2f) * ((overshoot + 1f) * t - overshoot);
		return s * (1f - eased) + e * eased;
	}

	/// <summary>
	/// A decaying sine around 1 that overshoots and then settles. At t=0.1 it gives 2^-1 *
	/// sin(0.5236) + 1 = 1.25, which is 25% past e. The two ends are returned exactly.
	/// </summary>
	static float EaseOutElastic(float s, float e, float t)
	{
		if (t <= 0f)
		{
			return s;
		}
		if (t >= 1f)
		{
			return e;
		}
		float period = 0.3f;
		float phase = period / 4f;
		float eased = Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - phase) * (Mathf.PI * 2f) / period) + 1f;
		return s * (1f - eased) + e * eased;
	}

	/// <summary>
	/// Built from parabolas. The first rises from 0 to 1 by t=FirstBounce; for example, t=0.2 gives
	/// 7.5625*0.04 = 0.3025. Each later segment is shifted to its own centre, so it dips to 0.75,
	/// 0.9375 and 0.984375 before returning to 1.
	/// </summary>
	static float EaseOutBounce(float s, float e, float t)
	{
		if (t <= 0f)
		{
			return s;
		}
		if (t >= 1f)
		{
			return e;
		}
		float steepness = 7.5625f;
		float eased;
		if (t < FirstBounce)
		{
			eased = steepness * Mathf.Pow(t, 2f);
		}
		else if (t < 8f / 11f)
		{
			t -= 0.54545456f;
			eased = steepness * Mathf.Pow(t, 2f) + 0.75f;
		}
		else if (t < 0.90909094f)
		{
			t -= 0.8181819f;
			eased = steepness * Mathf.Pow(t, 2f) + 0.9375f;
		}
		else
		{
			t -= 0.9545455f;
			eased = steepness * Mathf.Pow(t, 2f) + 0.984375f;
		}
		return s * (1f - eased) + e * eased;
	}

	/// <summary>
	/// Goes clockwise from the top: place 0 gives (0, rad), and place 1 of length 4 gives (rad, 0).
	/// </summary>
	public static Vector3 GetCirclePosition(float place, int length, float rad = RADIUS)
	{
		return new Vector3(rad * Mathf.Sin(Mathf.PI * 2f * place / length), rad * Mathf.Cos(Mathf.PI * 2f * place / length), 0f);
	}

	/// <summary>
	/// The angle is negated so the z rotation turns clockwise in step with GetCirclePosition; place
	/// 1 of 4 gives -90 degrees.
	/// </summary>
	public static Quaternion GetCircleRotation(float place, int length)
	{
		return Quaternion.Euler(0f, 0f, -place * 360f / length);
	}

	public static Quaternion GetCircleRotationInverse(float place, int length)
	{
		return Quaternion.Euler(0f, 0f, -(place * 360f / length - 180f));
	}

	static Vector2 LinearLerp(Vector2 startPos, Vector2 endPos, float time)
	{
		return Vector2.Lerp(startPos, endPos, time);
	}

	static Vector2 EaseOutElastic(Vector2 startPos, Vector2 endPos, float ratio)
	{
		return new Vector2(EaseOutElastic(startPos.x, endPos.x, ratio), EaseOutElastic(startPos.y, endPos.y, ratio));
	}

	/// <summary>
	/// A quadratic curve with the origin as control point, which pulls the path toward the centre;
	/// at time 0.5 the result is (startPos + endPos) / 4.
	/// </summary>
	static Vector2 NearZeroLerp(Vector2 startPos, Vector2 endPos, float time)
	{
		return Vector2.Lerp(Vector2.Lerp(startPos, Vector2.zero, time), Vector2.Lerp(Vector2.zero, endPos, time), time);
	}

	/// <summary>
	/// Turns both points into signed angles from up, eases between them with Transition, and maps
	/// the result back onto the RADIUS circle, so the lengths of the inputs are ignored.
	/// </summary>
	private static Vector2 RotateTransition(Vector2 startPos, Vector2 endPos, float time, FloatTransition Transition)
	{
		if (time > 1f)
		{
			time = 1f;
		}
		// Vector2.Angle is unsigned, so the sign of x is applied to give -180..180 with positive
		// to the right.
		float startAngle = Vector2.Angle(Vector2.up, startPos);
		if (startPos.x < 0f)
		{
			startAngle *= -1f;
		}
		float endAngle = Vector2.Angle(Vector2.up, endPos);
		if (endPos.x < 0f)
		{
			endAngle *= -1f;
		}
		// Takes the shorter way round. Start 170 and end -170 differ by 340, so end becomes 190
		// and the move spans 20 degrees.
		if (Mathf.Abs(startAngle - endAngle) > 180f)
		{
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}
			else
			{
				endAngle += 360f;
			}
		}
		return new Vector2(RADIUS * Mathf.Sin(Transition(startAngle, endAngle, time) * Mathf.Deg2Rad), RADIUS * Mathf.Cos(Transition(startAngle, endAngle, time) * Mathf.Deg2Rad));
	}

	static Vector2 RotateLerp(Vector2 startPos, Vector2 endPos, float time)
	{
		return RotateTransition(startPos, endPos, time, Mathf.Lerp);
	}

	static Vector2 RotateBounce(Vector2 startPos, Vector2 endPos, float time)
	{
		return RotateTransition(startPos, endPos, time, EaseOutBounce);
	}

	static Vector2 RotateElastic(Vector2 startPos, Vector2 endPos, float time)
	{
		return RotateTransition(startPos, endPos, time, EaseOutElastic);
	}

	static IEnumerator ResizeObject(Transform transform, Vector3 startPos, Vector3 endPos, float time, VectorTransition lerp, Action callback = null)
	{
		float i = 0f;
		// Progress is advanced before it is applied, so the last frame uses a value at or above 1
		// and the callback runs after that frame.
		float rate = 1f / time;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			transform.localScale = lerp(startPos, endPos, i);
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
	}

	static IEnumerator ScoreTo(Text score, int scoreFrom, int scoreTo, float time, Action callback = null)
	{
		float i = 0f;
		float rate = 1f / time;
		// Progress is advanced once before the loop, so the first frame already shows a step past
		// scoreFrom. The cast truncates: going from 0 to 100, i=0.25 shows 25.
		i += Time.deltaTime * rate;
		while (i < 1f)
		{
			score.text = ((int)(scoreFrom * (1f - i) + scoreTo * i)).ToString();
			i += Time.deltaTime * rate;
			yield return null;
		}
		score.text = scoreTo.ToString();
		if (callback != null)
		{
			callback();
		}
	}

	static IEnumerator MoveObject(Transform transform, Vector2 startPos, Vector2 endPos, float time, VectorTransition lerp, Action callback = null)
	{
		float i = 0f;
		float rate = 1f / time;
		while (i < 1f)
		{
			i += Time.deltaTime * rate;
			transform.localPosition = lerp(startPos, endPos, i);
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Each cycle lasts speed seconds. It moves the world position from startPos to a random point
	/// within distance on each axis and back, then picks a new point.
	/// </summary>
	static IEnumerator WiggleObject(Transform transform, Vector2 startPos, float distance, float speed)
	{
		Vector2 toPos = startPos;
		float timeStart = Time.time;
		float d = 1f;
		while (wiggle)
		{
			if (d >= 1f)
			{
				toPos = startPos;
				toPos.x += UnityEngine.Random.Range(-1f, 1f) * distance;
				toPos.y += UnityEngine.Random.Range(-1f, 1f) * distance;
				timeStart = Time.time;
				d = 0f;
			}
			else if (d < 0.5)
			{
				transform.position = Vector2.Lerp(startPos, toPos, d * 2f);
			}
			else
			{
				transform.position = Vector2.Lerp(toPos, startPos, (d - 0.5f) * 2f);
			}
			d = (Time.time - timeStart) / speed;
			yield return null;
		}
	}

	public static Coroutine MoveInCircle(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null)
	{
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, endPos, time, RotateLerp, callback));
	}

	public static void PlaceInCircle(this MonoBehaviour target, Vector2 startPos, Vector2 endPos, float time)
	{
		target.transform.localPosition = RotateLerp(startPos, endPos, time);
	}

	public static Coroutine MoveInCircleBounce(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null, bool particels = false)
	{
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, endPos, time, RotateBounce, callback));
	}

	public static Coroutine MoveInCircleElastic(this MonoBehaviour target, Vector2 endPos, float time)
	{
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, endPos, time, RotateElastic));
	}

	public static Coroutine MoveNearCenter(this MonoBehaviour target, Vector3 endPos, float time, Action callback = null)
	{
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, endPos, time, NearZeroLerp, callback));
	}

	public static Coroutine MoveElastic(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null)
	{
		return target.StartCoroutine(MoveObject(target.transform, Vector2.zero, endPos, time, EaseOutElastic, callback));
	}

	/// <summary>
	/// Moves linearly to the origin in a quarter of time, then springs out over the full time. The
	/// callback runs after the second phase, but the returned coroutine covers only the first.
	/// </summary>
	public static Coroutine MoveInOut(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null)
	{
		Action springOut = delegate
		{
			target.StartCoroutine(MoveObject(target.transform, Vector2.zero, endPos, time, EaseOutElastic, callback));
		};
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, Vector2.zero, time / 4f, LinearLerp, springOut));
	}

	public static Coroutine MoveLinear(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null)
	{
		return target.StartCoroutine(MoveObject(target.transform, target.transform.localPosition, endPos, time, LinearLerp, callback));
	}

	public static Coroutine MoveFromTop(this MonoBehaviour target, Vector2 endPos, float time, Action callback = null)
	{
		return target.StartCoroutine(MoveObject(target.transform, Vector2.up * 1000f, endPos, time, LinearLerp, callback));
	}

	public static Coroutine ResizeIn(this MonoBehaviour target, float time, Action callback = null)
	{
		// EaseInBack makes the scale grow slightly before it shrinks to zero.
		return target.StartCoroutine(ResizeObject(target.transform, target.transform.localScale, Vector2.zero, time, EaseInBack, callback));
	}

	public static Coroutine ResizeTo(this MonoBehaviour target, Vector2 endSize, float time, Action callback = null)
	{
		return target.StartCoroutine(ResizeObject(target.transform, target.transform.localScale, endSize, time, LinearLerp, callback));
	}

	public static Coroutine ScoreUp(this Text score, int scoreFrom, int scoreTo, float time, Action callback = null)
	{
		// When the text is inactive, the final value is set at once and callback is never called.
		if (score.IsActive())
		{
			return score.StartCoroutine(ScoreTo(score, scoreFrom, scoreTo, time, callback));
		}
		score.text = scoreTo.ToString();
		return null;
	}

	public static Coroutine Wiggle(this MonoBehaviour target, float distance = 7f, float speed = 0.1f)
	{
		wiggle = true;
		return target.StartCoroutine(WiggleObject(target.transform, target.transform.position, distance, speed));
	}
}
