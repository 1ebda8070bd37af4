/*
 * Flies a sprite to target and destroys it when the Y tween ends. X uses cubic easing while Y does
 * not, which curves the path.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class CoinEffect : MonoBehaviour
{
	public void Animate(Vector2 target, float time)
	{
		transform.DOMoveX(target.x, time).SetEase(Ease.InCubic);
		transform.DOMoveY(target.y, time).OnComplete(delegate
		{
			Destroy(gameObject);
		});
		// Alpha is set to zero at once; the fade-in covers the first half, then the scale shrinks
		// over the second half.
		GetComponent<SpriteRenderer>().DOFade(0f, 0f);
		GetComponent<SpriteRenderer>().DOFade(1f, time / 2f).OnComplete(delegate
		{
			transform.DOScale(0f, time / 2f);
		});
	}
}
