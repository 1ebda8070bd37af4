/*
 * Fades the image out over 1.8 seconds, then holds for 6. The yoyo loop replays this backwards, so
 * the image fades back in, endlessly.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class BlinkAnimation : MonoBehaviour
{
	private void Start()
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Append(GetComponent<UnityEngine.UI.Image>().DOFade(0f, 1.8f).SetEase(Ease.OutQuad));
		sequence.AppendInterval(6f);
		sequence.SetLoops(-1, LoopType.Yoyo);
	}
}
