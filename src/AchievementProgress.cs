using QUADETRA.QUADETRAExtendedPlayerPrefs;

/// <summary>
/// An achievement and its progress toward its target (1 for an action one), shown by SelectedAchievement and
/// PartialScore. Progress and collection are kept in prefs; once the target is reached it unlocks for good.
/// </summary>
public class AchievementProgress
{
	const string PROGRESS_KEY = "achievement_", COLLECTED_KEY = "achievement_collected_";

	public readonly string key, title, hint;
	public readonly int target, reward;

	public AchievementProgress(string key, string title, string hint, int target, int reward)
	{
		this.key = key;
		this.title = title;
		this.hint = hint;
		this.target = target;
		this.reward = reward;
	}

	// Game services id (placeholder, as the leaderboard ids).
	public string Id { get { return "[" + key + " achievement ID]"; } }

	public int Value { get { return ExtendedPlayerPrefs.GetInt(PROGRESS_KEY + key); } }

	public bool Achieved() { return Value >= target; }

	public bool Waiting() { return Achieved() && !ExtendedPlayerPrefs.GetBool(COLLECTED_KEY + key); }

	public void Achieve() { Set(target); }

	// A new best score.
	public void Update(int value)
	{
		if (value > Value)
			Set(value);
	}

	public void Increase(int amount)
	{
		if (amount > 0)
			Set(Value + amount);
	}

	void Set(int value)
	{
		if (Achieved())
			return;
		ExtendedPlayerPrefs.SetInt(PROGRESS_KEY + key, value);
		ExtendedPlayerPrefs.Flush();
		if (Achieved())
			AchievementManager.Unlocked(this);
	}

	/// <summary>Grants the reward once: uses of each of the three power-ups.</summary>
	public void Collect()
	{
		if (!Waiting())
			return;
		ExtendedPlayerPrefs.SetBool(COLLECTED_KEY + key, true);
		ExtendedPlayerPrefs.Flush();
		for (int i = 0; i < 3; i++)
			PowerupManager.AddUses(i, reward);
		AchievementManager.ShowIndication();
	}
}
