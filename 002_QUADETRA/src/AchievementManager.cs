using System.Collections.Generic;

/// <summary>
/// Local achievements: action ones unlock once, progress ones count toward a target.
/// </summary>
public class AchievementManager
{
	public enum ActionEvents { Combo3, Combo4, Combo5, Combo6, Combo7, FinalScore1100, PowerupRemoval, Powerups777, Rotate720, Size5, Size6, Time1, Time2, Time3, TripleShuffle, TripleVariable }

	public enum ProgressEvents { ColorCounter1, ColorCounter3, ColorCounter4, ColorCounter5, ColorCounter6, HighestScore1, HighestScore2, HighestScore3, PointsSpent }

	public class ActionAchievement
	{
		public void Achieve() { } // placeholder: issue [achievements]
		public bool Achieved() { return false; } // placeholder: issue [achievements]
	}

	public class ProgressAchievement
	{
		public void Update(int value) { } // placeholder: issue [achievements]
		public void Increase(int amount) { } // placeholder: issue [achievements]
	}

	// Unlocked achievements whose reward has not been collected yet.
	public static List<ActionAchievement> waitingToCollect = new List<ActionAchievement>();

	public static ActionAchievement Get(ActionEvents e) { return new ActionAchievement(); } // placeholder: issue [achievements]

	public static ProgressAchievement Get(ProgressEvents e) { return new ProgressAchievement(); } // placeholder: issue [achievements]

	public static void AchievementStatus() { } // placeholder: issue [achievements]
}
