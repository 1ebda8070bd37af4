using UnityEngine;

public class PartialScore : MonoBehaviour
{
	public void Init(AchievementProgress progress) { } // placeholder: issue [achievements]
}
