// Shared by all tests: one process, so runs are serial and each test gets its own data folder.
using System;
using System.IO;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
	/// <summary>Starts a program ("game" or "cockpit") on a fresh data folder, as a user would: a returning
	/// player who has played the tutorial, unless firstLaunch.</summary>
	public static string Start(string mode, string data = null, int seed = 1, bool firstLaunch = false)
	{
		data ??= Path.Combine(Path.GetTempPath(), "quadetra-tests", Guid.NewGuid().ToString("N"));
		App.Start(mode, data, seed, firstLaunch ? null : () => ExtendedPlayerPrefs.SetBool(TutorialManager.DONE_KEY, true));
		return data;
	}

	public static void Run(params string[] commands)
	{
		foreach (var c in commands) App.Command(c);
	}

	/// <summary>Starts the game and waits for the menu.</summary>
	public static void StartMain(string data = null)
	{
		Start("game", data);
		Until(() => Host.CurrentScene == "Main" && MenuManager.IsHome(), 600);
	}

	/// <summary>What the program printed (dialogs, shares, notifications) while the commands ran.</summary>
	public static string Said(params string[] commands)
	{
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(log));
		try { Run(commands); }
		finally { Console.SetOut(was); }
		return log.ToString();
	}

	public static string Shown(string path) => Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;

	public static void Until(Func<bool> condition, int maxFrames = 3000)
	{
		Assert.True(Host.RunUntil(condition, maxFrames), "condition not reached in " + maxFrames + " frames");
	}
}
