using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An achievement's progress as "value / target"; hidden for one-step achievements.
/// </summary>
[RequireComponent(typeof(Text))]
public class PartialScore : MonoBehaviour
{
	public void Init(AchievementProgress progress)
	{
		GetComponent<Text>().text = Mathf.Min(progress.Value, progress.target) + " / " + progress.target;
		gameObject.SetActive(progress.target > 1);
	}
}
