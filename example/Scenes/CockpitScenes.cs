// The services' test app: its loading scene and the debug menu.
using UnityEngine;

public static partial class Scenes
{
	static void BuildCockpitLoading() { Make("CockpitLoading"); }
	static void BuildMainMenuScene() { Make("MainMenuScene"); }
}
