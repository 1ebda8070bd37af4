using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text that pops up over the score for a special combo (three shuffle or three copy orbs).
/// </summary>
public class SpecialComboText : MonoBehaviour
{
	public void ShowComboEffect(Text scoreText)
	{
		transform.position = scoreText.transform.position;
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
		DOTween.Sequence().Append(transform.DOScale(1f, .4f).SetEase(Ease.OutBack)).AppendInterval(1.2f)
			.Append(transform.DOScale(0f, .3f)).OnComplete(() => gameObject.SetActive(false));
	}
}
