/*
 * Plays timed mode from the menu. Each test opens it through the paid purchase answer, and Dispose
 * turns that answer off again. The tests check the refusal without payment and that the clock
 * starts frozen, gains time on matches and runs to zero. They also check that the restart dialog
 * and moving orbs both hold off the game's end.
 */
using System;
using Prime31;
using QUADETRA.Lives;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class TimedTests : IDisposable
{
	/// <summary>
	/// xUnit disposes each test instance after its test, so no later test starts with purchases
	/// answered as paid.
	/// </summary>
	public void Dispose() => GoogleIAB.TestAnswerPaid = false;

	static GameManager Gm => GameManager.instance;
	/// <summary>
	/// This reads the number shown on screen, so it checks what the player sees.
	/// </summary>
	static int Clock => int.Parse(Gm.timer.GetComponent<Text>().text);
	static bool Over => Gm.gameOver.gameObject.activeSelf;


	static void PlayTimed()
	{
		StartMain();
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Home/Mode/PlayTimed", "wait 1");
	}

	[Fact]
	public void G9_TimedIsRefusedUnpaidThenBoughtItRunsFromTheFirstTouchGainsMatchTimeAndEndsWithItsOwnBest()
	{
		StartMain();
		TestHost.Run("tap Main/Menu/Home/Mode/PlayTimed");
		// Without payment the tap neither opens the mode nor shows the game, and the price stays
		// visible.
		Assert.False(GameSceneManager.IsTimeModeOpened() || Host.Find("Main/Game").activeSelf);
		Assert.True(Host.Find("Main/Menu/Home/Mode/PlayTimed/Price").activeSelf);

		int lives = LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives();
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Home/Mode/PlayTimed", "wait 2");
		Assert.True(Host.Find("Main/Game").activeSelf && Gm.timeFreeze.activeSelf);
		Assert.False(Host.Find("Main/Menu/Home/Mode/PlayTimed/Price").activeSelf);
		Assert.Equal(lives, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		// The clock starts at 60 and stays frozen until the first touch.
		Assert.Equal(60, Clock);

		// The green 3 lands beside two greens, then three blues close up: two matches, 3 + 4 seconds.
		(int, int)[] board = { (0, 1), (1, 1), (2, 1), (4, 1), (3, 3), (4, 1), (3, 1), (3, 1), (4, 1), (1, 1), (2, 1), (5, 1) };
		// Each of the twelve inner ring slots gets the pair at its own index.
		for (int i = 0; i < 12; i++)
			Gm.innerRing[i].Init(board[i].Item1, board[i].Item2, i);
		TestHost.Run("drag Main/Game/Ring/Marble4 Main/Game/Ring/Target7");
		Assert.False(Gm.timeFreeze.activeSelf);
		TestHost.Until(() => !GameManager.animated);
		// 60 plus 3 plus 4 makes 67. The range 62 to 66 allows for one to five seconds passing
		// while the move and its matches animate.
		Assert.InRange(Clock, 62, 66);

		TestHost.Until(() => Over, 30 * 70);
		Assert.Equal(0, Clock);
		Assert.Equal(ScoreCalculator.GetBestScore(true).ToString(), Gm.gameOver.scoreText.text);
		Assert.True(ScoreCalculator.GetBestScore(true) >= 90);
		// The classic best stays 0, so the timed score is kept separately.
		Assert.Equal(0, ScoreCalculator.GetBestScore(false));
		Assert.True(Gm.gameOver.replyButton.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheRestartDialogsTimeIsGivenBackAndTheClockEndsNothingWhileItIsOpen()
	{
		PlayTimed();
		TestHost.Run("tap Main/Game/Restart");
		int before = Clock;
		// Seventy seconds is longer than the clock, so reaching 0 here shows the open dialog keeps
		// the game from ending.
		TestHost.Run("wait 70");
		Assert.Equal(0, Clock);
		Assert.False(Over);
		TestHost.Run("tap Main/Game/RestartDialog/No");
		// Closing the dialog restores the time from before it opened, less at most one.
		Assert.InRange(Clock, before - 1, before);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AtZeroWhileOrbsMoveTheGameEndsOnceTheyStop()
	{
		PlayTimed();
		TestHost.Run("tap Main/Game/Background");
		// Setting the flag by hand stands for orbs in motion.
		GameManager.animated = true; // orbs moving, as a move or a removal sets it
		TestHost.Until(() => Clock == 0, 30 * 70);
		TestHost.Run("wait 1");
		Assert.False(Over);
		GameManager.animated = false;
		// Once the orbs stop, the game must end within two frames.
		TestHost.Until(() => Over, 2);
		Assert.Empty(Host.Exceptions);
	}
}
