/// <summary>
/// An achievement's progress, shown by SelectedAchievement and PartialScore.
/// </summary>
public class AchievementProgress
{
	// placeholder: issue [achievements]
}
