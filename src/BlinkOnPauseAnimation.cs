/*
 * Fades the sprite in and out forever; the independent update keeps the fade running even when
 * timeScale is zero.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BlinkOnPauseAnimation : MonoBehaviour
{
	private void Start()
	{
		GetComponent<SpriteRenderer>().DOFade(0f, 1.2f).SetEase(Ease.OutQuad)
			.SetLoops(-1, LoopType.Yoyo)
			.SetUpdate(isIndependentUpdate: true);
	}
}
