/*
 * Holds the fixed table of achievements and finds entries by key, which is the name of an
 * ActionEvents or ProgressEvents value. Progress lives in prefs through AchievementProgress, whose
 * Set calls Unlocked the moment a value first reaches its target. Unlocked reports full progress
 * to game services, shows the NewAchievement notice when a game is running and refreshes the menu
 * tab's indicator. AchievementStatus resends the percentage of every started achievement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;

/// <summary>
/// Local achievements: action ones unlock once, progress ones count toward a target.
/// </summary>
public class AchievementManager
{
	/// <summary>
	/// Each name must equal a key in all, since Get looks entries up by the value's name.
	/// </summary>
	public enum ActionEvents { Combo3, Combo4, Combo5, Combo6, Combo7, FinalScore1100, PowerupRemoval, Powerups777, Rotate720, Size5, Size6, Time1, Time2, Time3, TripleShuffle, TripleVariable }

	public enum ProgressEvents { ColorCounter1, ColorCounter3, ColorCounter4, ColorCounter5, ColorCounter6, HighestScore1, HighestScore2, HighestScore3, PointsSpent }

	// Key (an event's name), title, hint, target, reward (uses of each power-up), in the page's order.
	public static readonly AchievementProgress[] all = {
		new AchievementProgress("Combo3", "Combo x3", "Clear three runs with one move.", 1, 1),
		new AchievementProgress("Combo4", "Combo x4", "Clear four runs with one move.", 1, 1),
		new AchievementProgress("Combo5", "Combo x5", "Clear five runs with one move.", 1, 2),
		new AchievementProgress("Combo6", "Combo x6", "Clear six runs with one move.", 1, 2),
		new AchievementProgress("Combo7", "Combo x7", "Clear seven runs with one move.", 1, 3),
		new AchievementProgress("Size5", "Five in a row", "Clear a run of five orbs.", 1, 1),
		new AchievementProgress("Size6", "Six in a row", "Clear a run of six orbs.", 1, 2),
		new AchievementProgress("TripleVariable", "Copycat", "Clear a run of three copy orbs.", 1, 2),
		new AchievementProgress("TripleShuffle", "Shuffler", "Clear a run of three shuffle orbs.", 1, 2),
		new AchievementProgress("PowerupRemoval", "Crusher", "Crush the colour of a special orb.", 1, 1),
		new AchievementProgress("FinalScore1100", "Right on", "End a game with exactly 1100 points.", 1, 3),
		new AchievementProgress("Powerups777", "Unlimited", "Get infinite power-ups.", 1, 1),
		new AchievementProgress("Rotate720", "Spin around", "On the home screen, tilt the board around twice.", 1, 1),
		new AchievementProgress("Time1", "Timed 2000", "Score 2000 in timed mode.", 1, 1),
		new AchievementProgress("Time2", "Timed 3000", "Score 3000 in timed mode.", 1, 2),
		new AchievementProgress("Time3", "Timed 5000", "Score 5000 in timed mode.", 1, 3),
		new AchievementProgress("HighestScore1", "Best 200", "Reach a best score of 200 in classic mode.", 200, 1),
		new AchievementProgress("HighestScore2", "Best 500", "Reach a best score of 500 in classic mode.", 500, 2),
		new AchievementProgress("HighestScore3", "Best 1000", "Reach a best score of 1000 in classic mode.", 1000, 3),
		new AchievementProgress("ColorCounter1", "Orange", "Clear 300 orange orbs.", 300, 1),
		new AchievementProgress("ColorCounter3", "Green", "Clear 300 green orbs.", 300, 1),
		new AchievementProgress("ColorCounter4", "Blue", "Clear 300 blue orbs.", 300, 1),
		new AchievementProgress("ColorCounter5", "Purple", "Clear 300 purple orbs.", 300, 1),
		new AchievementProgress("ColorCounter6", "Seventh colour", "Clear 300 orbs of the seventh colour.", 300, 1),
		new AchievementProgress("PointsSpent", "Big spender", "Use 25 power-ups.", 25, 2),
	};

	// Unlocked achievements whose reward has not been collected yet.
	public static List<AchievementProgress> waitingToCollect
	{
		// Rebuilt from prefs on every read, so it is a new list each time and empty when nothing
		// waits.
		get { return all.Where(a => a.Waiting()).ToList(); }
	}

	/// <summary>
	/// e.ToString() yields the value's name, so Combo3 finds the entry keyed "Combo3".
	/// </summary>
	public static AchievementProgress Get(ActionEvents e) { return Find(e.ToString()); }

	public static AchievementProgress Get(ProgressEvents e) { return Find(e.ToString()); }

	/// <summary>
	/// First throws when no entry has that key, so a mistyped badge key fails in
	/// AchievementBadge.Start.
	/// </summary>
	public static AchievementProgress Find(string key) { return all.First(a => a.key == key); }

	/// <summary>Reports each achievement's progress to game services (sent only when signed in).</summary>
	public static void AchievementStatus()
	{
		// Achievements still at 0 are skipped; the percent is capped at 100, e.g. Best 500 with
		// Value 750 gives min(750,500)/500 = 100, with Value 200 gives 40.
		foreach (AchievementProgress a in all)
			if (a.Value > 0)
				Singleton<GameServices>.Instance.AchievementProgress(a.Id, 100.0 * Math.Min(a.Value, a.target) / a.target);
	}

	// Just unlocked: reported, announced during play, and waiting on the menu.
	internal static void Unlocked(AchievementProgress a)
	{
		// Reached from AchievementProgress.Set right after progress first meets the target, so it
		// runs once per achievement.
		Singleton<GameServices>.Instance.AchievementProgress(a.Id, 100);
		// With no GameManager instance the notice is skipped, but the report and the indicator
		// still happen.
		if (GameManager.instance != null)
			GameManager.instance.newAchievement.Show(a);
		// Lights the tab mark because the new achievement's reward now waits to be collected.
		ShowIndication();
	}

	/// <summary>
	/// Also called after a reward is collected, so the mark clears once nothing waits.
	/// </summary>
	internal static void ShowIndication()
	{
		// Without a menu there is nothing to update; the next call refreshes it.
		if (MenuManager.instance != null)
			MenuManager.instance.achievementIndication.SetActive(waitingToCollect.Count > 0);
	}
}
