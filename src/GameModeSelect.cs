using UnityEngine;

/// <summary>
/// The menu's mode chooser (classic or timed): its buttons play a mode, it shows the chosen mode, the timed
/// price while locked, and gives the mode's colour.
/// </summary>
public class GameModeSelect : MonoBehaviour
{
	static GameModeSelect instance;

	public GameObject classic, timed;		//Shown while their mode is chosen
	public GameObject price;				//Shown while timed mode is locked
	public Color classicColor, timedColor;

	/// <summary>A mode button: chooses its mode and plays it (timed while locked starts its purchase).</summary>
	public class Choice : BaseButtonScript
	{
		public bool classic;

		protected override void ButtonClickAction()
		{
			GameSceneManager.SetClassicMode(classic);
			Init();
			GameSceneManager.LoadGame();
		}
	}

	void Awake()
	{
		instance = this;
	}

	public static void Init()
	{
		bool isClassic = GameSceneManager.IsClassicMode();
		instance.classic.SetActive(isClassic);
		instance.timed.SetActive(!isClassic);
		instance.price.SetActive(!GameSceneManager.IsTimeModeOpened());
	}

	public static void HidePrice()
	{
		if (instance != null)
			instance.price.SetActive(false);
	}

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
