using UnityEngine;

/// <summary>
/// The notice shown when an achievement unlocks.
/// </summary>
public class NewAchievement : MonoBehaviour
{
	// placeholder: issue [achievements]
}
