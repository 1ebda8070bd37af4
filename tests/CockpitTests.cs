/*
 * Runs the cockpit and the game through TestHost and checks what their loading sequences leave in
 * the Yosh tables, PlayerPrefs and the test server's users.json. Covers a login with a fresh
 * device, a known device whose prefs were wiped, a stopped server, promotion logs saved while a
 * send is in flight, and session time across pause and resume. The last test starts the example as
 * a separate dotnet process on its own port and feeds it typed commands. It checks that the prefs
 * written when the process ends are found on the next start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text.Json.Nodes;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAYosh;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

public class CockpitTests
{
	/// <summary>
	/// SelectTableSync hands its rows to a callback, and the test reads them right after the call
	/// returns. If the callback has not run by then, the result is null.
	/// </summary>
	static List<T> Rows<T>() where T : new()
	{
		List<T> rows = null;
		Yosh.Instance.SelectTableSync<T>(r => rows = r);
		return rows;
	}

	/// <summary>
	/// Reads the server's users.json inside the data folder that TestHost.Start returned.
	/// </summary>
	static JsonNode Users(string data) => JsonNode.Parse(File.ReadAllText(Path.Combine(data, "server", "users.json")));

	[Fact]
	public void C1_LoadingClimbsTo100ThroughTheServerThenOpensTheDebugMenu()
	{
		string data = TestHost.Start("cockpit");
		var seen = new List<int>();
		// Samples the loading percent on every step until the main menu opens, with a limit of
		// 300. The list must end at 100 and never go down.
		TestHost.Until(() =>
		{
			var percent = Host.Find("CockpitLoading/LoadingCanvas/Percent");
			if (percent != null) seen.Add(int.Parse(percent.GetComponent<Text>().text.TrimEnd('%')));
			return Host.CurrentScene == "MainMenuScene";
		}, 300);

		Assert.Empty(Host.Exceptions);
		Assert.Equal(100, seen[seen.Count - 1]);
		Assert.Equal(seen.OrderBy(p => p), seen);
		Assert.NotNull(Host.Find("MainMenuScene/Session"));
		Assert.Equal(1, CockpitPrefs.UserId);
		Assert.Equal(1, (int)Users(data)[0]["games"]["1"]["logs"]); // the login log arrived
		// The login log was sent, so the local table is empty. In the no-server test below, it
		// stays there instead.
		Assert.Empty(Rows<UserLoginLog>());
		Assert.Equal("G", Assert.Single(Rows<POPProperties>()).POPName);
		Assert.Equal(new[] { "MoPub", "CrossPromotion" }, Rows<AdsProviderPriorityQueueElement>().Select(e => e.Provider));
		Assert.Equal(2, Rows<CrossPromotionQueueElement>().Count);
		Assert.Equal(2, new QUADETRA.QUADETRACockpit.CrossPromotionCachedList().InitFromCache().Count);
	}

	[Fact]
	public void AKnownDeviceWithoutStoredUserIsFoundItsGameDataDeletedAndUpdated()
	{
		string data = TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 300);
		// Clearing PlayerPrefs drops the stored user id. The restart on the same data must recover
		// user 1 from the device, not make a second user.
		PlayerPrefs.DeleteAll(); // the app's data is gone, the server still knows the device

		TestHost.Start("cockpit", data);
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 300);

		Assert.Empty(Host.Exceptions);
		Assert.Equal(1, CockpitPrefs.UserId);
		var users = Users(data).AsArray();
		Assert.Single(users);
		Assert.Equal(1, (int)users[0]["games"]["1"]["logs"]); // the first run's count was deleted
	}

	[Fact]
	public void WithNoServerTheLoadingStillEndsAndKeepsTheLogs()
	{
		TestHost.Start("cockpit");
		// Stopping the server right after the start makes every request of the loading sequence
		// fail.
		App.Server.Stop();
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 300);

		Assert.Empty(Host.Exceptions);
		Assert.Empty(Rows<POPProperties>());
		Assert.Single(Rows<UserLoginLog>());
	}

	[Fact]
	public void APromotionLogSavedWhileTheLogsAreSentStaysForTheNextSend()
	{
		TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 300);
		Yosh.Instance.InsertSync(new PromotionLog { timestamp = 1, clientUnique = "sent" }, null);
		PromotionLogger.Instance.PublishLogs();
		// Inserted after PublishLogs has started. Only the row that existed at the time of the
		// send may be deleted.
		Yosh.Instance.InsertSync(new PromotionLog { timestamp = 2, clientUnique = "saved meanwhile" }, null);
		TestHost.Until(() => !Rows<PromotionLog>().Exists(r => r.clientUnique == "sent"), 60);
		Assert.Equal("saved meanwhile", Assert.Single(Rows<PromotionLog>()).clientUnique);
	}

	[Fact]
	public void G1_LoadingLoadsTheLevelsAndTheCockpitThenOpensMain()
	{
		TestHost.Start("game");
		TestHost.Until(() => Host.CurrentScene == "Main", 300);

		Assert.Empty(Host.Exceptions);
		Assert.True(LoadingSequance.Initialized);
		Assert.NotEmpty(DataManager.GetClassicLevels());
		Assert.True(Cockpit.Instance.Initialized);
	}

	[Fact]
	public void G16_PauseEndsTheSessionTimeAndResumeContinuesIt()
	{
		string data = TestHost.Start("game");
		TestHost.Until(() => Host.CurrentScene == "Main", 300);
		// The 60 seconds waited during the pause must not count, so the session time stays near
		// the 10 played.
		TestHost.Run("wait 10", "pause", "wait 60");
		long first = Session.Instance.CurrentSessionTime;
		Assert.InRange(first, 10, 20); // the pause is not counted
		TestHost.Run("resume", "wait 5", "pause");
		long played = Session.Instance.CurrentSessionTime;
		Assert.InRange(played, first + 5, first + 7);

		// A restart on the same data starts the second session, and the time played before the
		// final pause becomes both the last and the total session time.
		TestHost.Start("game", data);
		Assert.Equal(2, Session.Instance.TotalSessionsPlayed);
		Assert.Equal(played, Session.Instance.LastSessionTime);
		Assert.Equal(played, Session.Instance.TotalTimePlayed);
		Assert.Empty(Host.Exceptions);
	}

	// The example as a user runs it, on its own port, with typed input; what it printed.
	static string RunExample(string data, string input)
	{
		var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "example.dll"), "cockpit", "--data", data })
			{ RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["QUADETRA_SERVER_URL"] = "http://127.0.0.1:8766";
		using Process example = Process.Start(start);
		example.StandardInput.Write(input);
		// Closing standard input ends the example once it has run every command, so ReadToEnd
		// returns.
		example.StandardInput.Close();
		string output = example.StandardOutput.ReadToEnd();
		example.WaitForExit();
		return output;
	}

	[Fact]
	public void C1_TheProgramSavesThePrefsWhenItEndsSoTheNextStartFindsItsUser()
	{
		// A fresh folder for each run, so no earlier test's prefs or user can be found.
		string data = Path.Combine(Path.GetTempPath(), "quadetra-tests", Guid.NewGuid().ToString("N"));
		RunExample(data, "wait 3\n"); // ends at the end of input
		string second = RunExample(data, "wait 3\ntap MainMenuScene/Session\nshow\nexit\n");
		Assert.DoesNotContain("deleted the data", second);
		// The second run finds the user saved by the first, so its session count is 2.
		Assert.Contains("TotalSessionsPlayed \"2\"", second);
	}
}
