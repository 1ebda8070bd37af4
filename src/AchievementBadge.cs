using UnityEngine;

/// <summary>
/// An achievement's badge on the achievements page: locked or unlocked, with a collect button while its reward
/// waits. A tap opens its details: hint and progress, or the share button once unlocked.
/// </summary>
public class AchievementBadge : BaseButtonScript
{
	public string key;		// name of its AchievementManager event
	public Sprite locked, unlocked;
	public SpriteRenderer icon;
	public CollectFunction collect;
	public CollectRewardAnimation rewardAnimation;

	AchievementProgress achievement;

	void Start()
	{
		achievement = AchievementManager.Find(key);
		collect.gameObject.SetActive(false);
		rewardAnimation.Hide();
	}

	void Update()
	{
		bool waiting = achievement.Waiting();
		if (waiting && !collect.gameObject.activeSelf)
			collect.Init(achievement.reward, Collect);
		collect.gameObject.SetActive(waiting);
		icon.sprite = achievement.Achieved() ? unlocked : locked;
	}

	void Collect()
	{
		achievement.Collect();
		rewardAnimation.Init(achievement.reward);
		rewardAnimation.Animate();
		Invoke("HideReward", 1.5f);
	}

	void HideReward()
	{
		rewardAnimation.Hide();
	}

	protected override void ButtonClickAction()
	{
		if (achievement.Achieved())
			SelectedAchievement.DisplayShare(unlocked, achievement.title, achievement.hint, achievement, unlocked.texture);
		else
			SelectedAchievement.DisplayHint(locked, achievement.title, achievement.hint, achievement, unlocked.texture);
	}
}
