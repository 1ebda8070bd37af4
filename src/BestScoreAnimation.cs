/*
 * Plays a celebration on a score panel: the panel colour changes to bestColor, then sound,
 * confetti and an animator state play, and after a pause the panel returns to defaultColor. The
 * scale-in and score fade start alongside the sequence.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BestScoreAnimation : MonoBehaviour
{
	public Color defaultColor;

	public Color bestColor;

	public Text score;

	public Image backColor;

	public Confetti confetti;

	public Animator bestScoreAnimation;

	public void PlayAnimation()
	{
		Image image = GetComponent<Image>();
		Sequence sequence = DOTween.Sequence();
		bestScoreAnimation.transform.localScale = Vector2.zero;
		bestScoreAnimation.transform.DOScale(Vector2.one, 0.6f).SetEase(Ease.OutBack);
		bestScoreAnimation.gameObject.SetActive(true);
		score.DOFade(0f, 0.6f);
		bestScoreAnimation.transform.localScale = Vector3.zero;
		bestScoreAnimation.transform.DOScale(1f, 0.6f).SetEase(Ease.OutBack);
		sequence.Append(image.DOColor(bestColor, 0.6f));
		sequence.AppendCallback(delegate
		{
			MusicManagerHelper.PlaySound(MusicManager.instance.newBestScore);
			confetti.Play();
			bestScoreAnimation.Play("BestScore");
		});
		// Holds the celebration for 1.8 seconds before scaling it back down.
		sequence.AppendInterval(1.8f);
		sequence.AppendCallback(delegate
		{
			bestScoreAnimation.transform.DOScale(0f, 0.6f).SetEase(Ease.OutBack);
			score.DOFade(1f, 0.6f);
			bestScoreAnimation.transform.DOScale(Vector2.zero, 0.6f).SetEase(Ease.OutBack);
		});
		sequence.Append(image.DOColor(defaultColor, 0.6f));
		// The object is hidden only after the colour has returned to the default.
		sequence.OnComplete(delegate
		{
			bestScoreAnimation.gameObject.SetActive(false);
		});
	}
}
