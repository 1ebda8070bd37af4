// The services' test app: its loading scene (the Cockpit's progress) and the debug menu.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the test app's loading scene: a root carrying LoadingManagerScript, with the loading
	/// canvas and its two labels wired into that script's fields.
	/// </summary>
	static void BuildCockpitLoading()
	{
		BuildMusic(); // kept across scenes: the debug screens' buttons click through it
		var root = Make("CockpitLoading");
		var loading = root.AddComponent<LoadingManagerScript>();
		loading.LoadingCanvas = Make("LoadingCanvas", root);
		// The canvas's Animator gets a single state of 1 second under this name.
		loading.LoadingCanvas.AddComponent<Animator>().AddState("ZubastikExit", 1f);
		// The percent label starts at "0%" 50 units above the centre; the text label starts empty
		// 50 units below it.
		loading.ProgressPercentGameObject = Label("Percent", loading.LoadingCanvas, "0%", 0, 50).gameObject;
		loading.ProgressTextGameObject = Label("Text", loading.LoadingCanvas, "", 0, -50).gameObject;
	}

	static void BuildMainMenuScene()
	{
		var menu = Make("MainMenuScene");
		Label("Title", menu, "Cockpit debug menu", 0, 500);
		Item<AdsButtonScript>(menu, "Ads", 0);
		Item<IAPButtonScript>(menu, "IAP", 1);
		Item<InfoButtonScript>(menu, "Info", 2);
		Item<LogsButtonScript>(menu, "Logs", 3);
		Item<PrefsButtonScript>(menu, "Prefs", 4);
		Item<RateUsButtonScript>(menu, "RateUs", 5);
		Item<SessionButtonScript>(menu, "Session", 6);
		Item<ButtonsScriptButtonScript>(menu, "Buttons", 7);
	}

	/// <summary>
	/// Each row sits 100 units below the one before: row 0 at y 400 and row 7 at y -300. The
	/// button's label child shows the button's name.
	/// </summary>
	static void Item<T>(GameObject menu, string name, int row) where T : BaseButtonScript
	{
		Label("Text", Button<T>(name, menu, 0, 400 - row * 100).gameObject, name);
	}
}
