/*
 * Drives the first launch tutorial: three scripted moves advance the counter from 1/3 to 3/3. The
 * welcome then accepts a tap that starts a real game and uses a life. StartFirstLaunch and
 * PlayToTheWelcome are internal so other tests can reach the same point. The tests also check that
 * wrong moves, gray orbs and Back are refused during the tutorial. Replaying it from settings uses
 * no life, and Back returns to the menu.
 */
using QUADETRA.Lives;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

public class TutorialTests
{
	static GameManager Gm => GameManager.instance;
	static string Count => Gm.tutorial.counter.bestScoreText.text;

	internal static string StartFirstLaunch(string data = null)
	{
		data = TestHost.Start("game", data, firstLaunch: true);
		// The test waits until the counter is active, then one more frame, so the board is ready
		// for the first drag.
		TestHost.Until(() => Host.CurrentScene == "Main" && Gm.tutorial.counter.isActiveAndEnabled);
		Host.Wait(1);
		return data;
	}

	// The three scripted moves, each counted, then the welcome's intro until it takes a tap.
	internal static GameObject PlayToTheWelcome()
	{
		TestHost.Run("drag Main/Game/Ring/Marble6 Main/Game/Ring/Target8");
		// Each move is counted only after its animation. Waiting for both keeps the next drag from
		// landing on orbs still in motion.
		TestHost.Until(() => Count == "2/3" && !GameManager.animated);
		TestHost.Run("drag Main/Game/Ring/Marble4 Main/Game/Ring/Target0");
		TestHost.Until(() => Count == "3/3" && !GameManager.animated);
		TestHost.Run("drag Main/Game/Ring/Marble11 Main/Game/Ring/Target9");
		GameObject welcome = Gm.tutorial.welcome.gameObject;
		// The welcome takes a tap only once its collider is on, after its intro, so the wait
		// allows up to 600 frames.
		TestHost.Until(() => welcome.activeInHierarchy && welcome.GetComponent<Collider2D>().enabled, 600);
		return welcome;
	}

	[Fact]
	public void FirstLaunchPlaysTheTutorialThroughTheWelcomeIntoAGame()
	{
		string data = StartFirstLaunch();
		Assert.Equal("Title \"TUTORIAL\"", Host.Show(Gm.tutorial.counter.bestScoreTitle.gameObject).Trim());
		Assert.Equal("1/3", Count);
		GameObject welcome = PlayToTheWelcome();
		Assert.Contains("Tap \"TAP TO PLAY\"", Host.Show(welcome));
		Assert.False(TutorialManager.ActiveTutorial());

		int lives = LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives();
		TestHost.Run("tap Main/Game/Welcome");
		Assert.False(Gm.tutorial.active || welcome.activeSelf);
		Assert.True(Host.Find("Main/Game/Restart").activeSelf && Host.Find("Main/Game/Ring").activeSelf);
		// Tapping the welcome starts a real game, which costs exactly one life.
		Assert.Equal(lives - 1, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		Assert.All(Gm.innerRing, m => Assert.False(m.disabled || m.gray.enabled));
		GameObject dialog = Host.Find("Main/Game/RestartDialog");
		TestHost.Run("key escape"); // the first Back after the tutorial already asks
		Assert.True(dialog.activeSelf);
		TestHost.Run("tap Main/Game/RestartDialog/No");
		Assert.False(dialog.activeSelf);
		Assert.Empty(Host.Exceptions);

		// Restarting on the same data folder without the done key preset lands on the menu. This
		// shows finishing the tutorial stored its own completion.
		TestHost.Start("game", data, firstLaunch: true);
		TestHost.Until(() => Host.CurrentScene == "Main" && MenuManager.IsHome());
	}

	[Fact]
	public void AWrongMoveOrAGrayOrbIsRefusedAndBackIsIgnored()
	{
		StartFirstLaunch();
		// Back and a plain tap on an orb both leave the tutorial running, and no target on the
		// outer ring appears.
		TestHost.Run("key escape", "tap Main/Game/Ring/Marble4");
		Assert.True(Gm.tutorial.active && Host.Find("Main/Game").activeSelf);
		Assert.DoesNotContain(Gm.outerRing, t => t.gameObject.activeSelf);

		TestHost.Run("drag Main/Game/Ring/Marble6 Main/Game/Ring/Target3", "wait 1");
		Assert.Equal("Not there: drop it on the other circle.", PowerupManager.instance.hint.text);
		Assert.Equal("1/3", Count);
		Marble orb = Host.Find("Main/Game/Ring/Marble6").GetComponent<Marble>();
		// A refused drop leaves the orb at place 6 with jump 2 and still enabled, so the player
		// can try again.
		Assert.Equal((6, 2, false), (orb.logic.place, orb.logic.jump, orb.disabled));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ReplayFromSettingsUsesNoLifeAndBackLeavesIt()
	{
		TestHost.Start("game");
		TestHost.Until(() => Host.CurrentScene == "Main" && MenuManager.IsHome());
		int lives = LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives();
		TestHost.Run("tap Main/Menu/Tabs/Settings", "tap Main/Menu/Settings/Tutorial");
		// Replaying shows a Skip button and restarts the counter at 1/3.
		Assert.True(Gm.tutorial.active && Host.Find("Main/Game/Tutorial/Skip").activeSelf);
		Assert.Equal("1/3", Count);
		TestHost.Run("key escape");
		Assert.True(MenuManager.IsHome() && !Host.Find("Main/Game").activeSelf);
		Assert.False(Gm.tutorial.active);
		// Leaving the replay with Back costs no life.
		Assert.Equal(lives, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		Assert.Empty(Host.Exceptions);
	}
}
