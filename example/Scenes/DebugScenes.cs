// The services' test app: info, logs, prefs, rate-us, session and buttons screens (C2 to C6, C9), each with its
// title and a Back button (C10).
using QUADETRA.QUADETRACockpit;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The info screen: InfoViewer gets three empty labels 100 units apart (Game at y 200, Device
	/// at 100, User at 0).
	/// </summary>
	static void BuildInfoScene()
	{
		var root = DebugScreen("InfoScene", "Info");
		var info = root.AddComponent<InfoViewer>();
		info.GameText = Value(root, "Game", 200);
		info.DeviceText = Value(root, "Device", 100);
		info.UserText = Value(root, "User", 0);
	}

	/// <summary>
	/// The logs screen: the login-logs label sits at y 200 and the promotion-logs label at y 0.
	/// </summary>
	static void BuildLogsScene()
	{
		var root = DebugScreen("LogsScene", "Logs");
		var logs = root.AddComponent<LogsViewer>();
		logs.UserLoginLogsText = Value(root, "LoginLogs", 200);
		logs.PromotionsLogsText = Value(root, "PromotionLogs", 0);
	}

	// Clear data wipes the prefs; the list shows them as they were when the screen opened.
	static void BuildPrefsScene()
	{
		var root = DebugScreen("PrefsScene", "Prefs");
		root.AddComponent<PrefsViewer>().PrefsText = Value(root, "Prefs", 200);
		var clear = Button<TestClearDataFunction>("ClearData", root, 0, -300);
		// The url is read from CockpitSettings.Instance.ServerUrl when this screen is built, so a
		// later change to ServerUrl only reaches screens built after it.
		clear.url = CockpitSettings.Instance.ServerUrl + "/games/v1management/achievements/reset";
		clear.gameObject.AddComponent<SpriteRenderer>();
		Label("Text", clear.gameObject, "Clear data");
	}

	static void BuildRateUsScene()
	{
		// The rate-us screen: two value labels at y 200 and 100, and the Activate button below
		// them at y -100.
		var root = DebugScreen("RateUsScene", "Rate us");
		var viewer = root.AddComponent<RateUsViewer>();
		viewer.AlreadyRatedOrDeclinedText = Value(root, "RatedOrDeclined", 200);
		viewer.CounterText = Value(root, "Counter", 100);
		Label("Text", Button<ActivateRateUsButtonScript>("Activate", root, 0, -100).gameObject, "Activate rate-us");
	}

	static void BuildSessionScene()
	{
		var root = DebugScreen("SessionScene", "Session");
		var s = root.AddComponent<SessionViewer>();
		// Ten session values go 80 units apart, from y 400 down to -320, all between DebugScreen's
		// title at 500 and Back at -500.
		s.CurrentSessionStartTimeText = Value(root, "CurrentSessionStartTime", 400);
		s.CurrentSessionTimeText = Value(root, "CurrentSessionTime", 320);
		s.LastSessionStartTimeText = Value(root, "LastSessionStartTime", 240);
		s.LastSessionEndTimeText = Value(root, "LastSessionEndTime", 160);
		s.LastSessionTimeText = Value(root, "LastSessionTime", 80);
		s.LastPauseTimeText = Value(root, "LastPauseTime", 0);
		s.LastResumeTimeText = Value(root, "LastResumeTime", -80);
		s.SecondsBetweenLastSessionsText = Value(root, "SecondsBetweenLastSessions", -160);
		s.TotalTimePlayedText = Value(root, "TotalTimePlayed", -240);
		s.TotalSessionsPlayedText = Value(root, "TotalSessionsPlayed", -320);
	}

	// Offline, the internet buttons (all but rate-us) show the no-connectivity dialog.
	static void BuildButtonsScriptsScene()
	{
		var root = DebugScreen("ButtonsScriptsScene", "Buttons");
		// Row returns the button's component, so each field is set right on that result. Rows run
		// from y 400 for row 0 down to y -200 for row 6.
		Row<FacebookButtonScript>(root, "Facebook", 0).message = "I'm playing [Game Name]!";
		Row<FeedbackButtonScript>(root, "Feedback", 1).Body = "Hello from the debug menu";
		Row<InviteButtonScript>(root, "Invite", 2);
		Row<LeaderboardButtonScript>(root, "Leaderboard", 3);
		// The share button gets a 1×1 texture as its image.
		Row<ShareImageButtonScript>(root, "Share", 4).shareImage = new Texture2D(1, 1);
		Row<OpenGameFunction>(root, "OpenGame", 5).AndroidPackageName = "com.example.skyhop";
		Row<ActivateRateUsButtonScript>(root, "RateUs", 6);
	}

	/// <summary>
	/// Every debug screen's root carries its title at y 500 and a Back button at y -500. The caller
	/// adds its content between them.
	/// </summary>
	static GameObject DebugScreen(string scene, string title)
	{
		var root = Make(scene);
		Label("Title", root, title, 0, 500);
		Label("Text", Button<BackButtonScript>("Back", root, 0, -500).gameObject, "Back");
		return root;
	}

	/// <summary>
	/// Places row n at y 400 - n*100, labels it with its name and returns the component for the
	/// caller to configure.
	/// </summary>
	static T Row<T>(GameObject root, string name, int row) where T : BaseButtonScript
	{
		var b = Button<T>(name, root, 0, 400 - row * 100);
		Label("Text", b.gameObject, name);
		return b;
	}

	/// <summary>
	/// An empty label at x 0 and height y. The viewer component that receives it writes its text.
	/// </summary>
	static GameObject Value(GameObject root, string name, float y) => Label(name, root, "", 0, y).gameObject;
}
