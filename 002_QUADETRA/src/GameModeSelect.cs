using UnityEngine;

/// <summary>
/// The menu's mode chooser (classic or timed): shows the chosen mode and gives its colour.
/// </summary>
public class GameModeSelect : MonoBehaviour
{
	static GameModeSelect instance;

	public GameObject classic, timed;		//Shown while their mode is chosen
	public Color classicColor, timedColor;

	void Awake()
	{
		instance = this;
	}

	public static void Init()
	{
		bool isClassic = GameSceneManager.IsClassicMode();
		instance.classic.SetActive(isClassic);
		instance.timed.SetActive(!isClassic);
	}

	public static void HidePrice() { } // placeholder: issue [timed]

	public static Color GetColor()
	{
		return GameSceneManager.IsClassicMode() ? instance.classicColor : instance.timedColor;
	}

	public static void SetClassic()
	{
		GameSceneManager.SetClassicMode(true);
		Init();
	}
}
