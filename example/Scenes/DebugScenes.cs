// The services' test app: info, logs, prefs, rate-us, session and buttons screens (C2 to C6, C9).
using UnityEngine;

public static partial class Scenes
{
	static void BuildInfoScene() { Make("InfoScene"); }
	static void BuildLogsScene() { Make("LogsScene"); }
	static void BuildPrefsScene() { Make("PrefsScene"); }
	static void BuildRateUsScene() { Make("RateUsScene"); }
	static void BuildSessionScene() { Make("SessionScene"); }
	static void BuildButtonsScriptsScene() { Make("ButtonsScriptsScene"); }
}
