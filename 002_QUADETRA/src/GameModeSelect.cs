using UnityEngine;

/// <summary>
/// The menu's mode chooser (classic or timed).
/// </summary>
public class GameModeSelect : MonoBehaviour
{
	public static void Init() { } // placeholder: issue [round]
	public static void HidePrice() { } // placeholder: issue [timed]
	public static Color GetColor() { return Color.white; } // placeholder: issue [round]

	public static void SetClassic()
	{
		GameSceneManager.SetClassicMode(true); // placeholder: issue [round]
	}
}
