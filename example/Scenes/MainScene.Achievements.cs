// Achievements in the Main scene: the page's badges (one per achievement, in a grid; each with its collect button
// and reward animation), the details popup (Main/Menu/Achievements/Details) and the notice shown during play.
// A badge shows its title and "locked"/"unlocked"; a reward shows its coins flying while it plays.
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	static partial void BuildAchievements(GameObject page, SelectedAchievement details, NewAchievement notice)
	{
		notice.title = Label("Title", notice.gameObject);

		var d = details.gameObject;
		d.AddComponent<Collider2D>();
		details.badge = Make("Badge", d, 0, 300).AddComponent<SpriteRenderer>();
		Show(details.badge.gameObject, () => details.badge.sprite.name);
		details.title = Label("Title", d, "", 0, 150);
		details.hint = Label("Hint", d);
		details.partial = Make("Progress", d, 0, -100).AddComponent<PartialScore>();
		details.shareAchievementButton = Button<ShareImageButtonScript, ChangeTextColorButton>("Share", d, "Share");
		details.shareAchievementButton.transform.localPosition = new Vector3(0, -250, 0);

		Sprite locked = Blank("locked"), unlocked = Blank("unlocked");
		var coin = Host.Asset(() => new GameObject("Coin").AddComponent<CoinEffect>());
		var badges = Make("Badges", page);
		for (int i = 0; i < AchievementManager.all.Length; i++)
		{
			AchievementProgress a = AchievementManager.all[i];
			var badge = Button<AchievementBadge>(a.key, badges, (i % 5 - 2) * 200, 500 - i / 5 * 250);
			(badge.key, badge.locked, badge.unlocked) = (a.key, locked, unlocked);
			var icon = badge.icon = badge.gameObject.AddComponent<SpriteRenderer>();
			icon.sprite = locked;
			Show(badge.gameObject, () => a.title + " " + icon.sprite.name);
			badge.collect = Button<CollectFunction>("Collect", badge.gameObject, 0, -80);
			badge.collect.gameObject.AddComponent<UnityEngine.UI.Text>().text = "Collect";

			var reward = badge.rewardAnimation = Make("Reward", badge.gameObject).AddComponent<CollectRewardAnimation>();
			Label("Text", reward.gameObject, "+" + a.reward + " each power-up", 0, 80);
			(reward.emitterAmount, reward.emitterRadius, reward.coinEffectPrefab) = (6, 100, coin);
			reward.emitterPosition = badge.transform;
			reward.imageToHide = Make("Image", reward.gameObject).AddComponent<SpriteRenderer>();
			reward.coinTarget = Make("Target", reward.gameObject, 0, 80).AddComponent<SpriteRenderer>();
			Show(reward.coinTarget.gameObject, () => reward.GetComponentsInChildren<CoinEffect>().Length + " coins flying");
		}
	}
}
