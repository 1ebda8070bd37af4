using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notice shown when an achievement unlocks: its title pops up for a while with the achievement sound.
/// </summary>
public class NewAchievement : MonoBehaviour
{
	public Text title;

	Sequence showing;

	public void Show(AchievementProgress achievement)
	{
		title.text = achievement.title;
		MusicManagerHelper.PlaySound(MusicManager.instance.newAchievement);
		if (showing != null)
			showing.Kill();
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
		showing = DOTween.Sequence().Append(transform.DOScale(1f, .4f).SetEase(Ease.OutBack)).AppendInterval(2f)
			.Append(transform.DOScale(0f, .3f)).OnComplete(() => gameObject.SetActive(false));
	}
}
