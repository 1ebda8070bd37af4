/*
 * Plays rounds of the main game through the TestHost helpers. It checks menu navigation and the
 * back key, a run clearing and the combo after it, clears that wrap past slot zero, the special
 * orbs, and the ways a game ends. Play lays a chosen board over the dealt one, so every drag has a
 * known outcome, and Settle waits for the ring animation. Colours are indices 0 to 5, and Black
 * (-1) marks the special orbs.
 */
using System.Linq;
using QUADETRA.Lives;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;
using static TestHost;

public class RoundTests
{
	const int R = 0, O = 1, Y = 2, G = 3, B = 4, P = 5, Black = -1;
	static GameManager Gm => GameManager.instance;
	static string Score => Gm.scoreText.text;


	// Plays, then lays a known board (colour, jump per slot) over the dealt one.
	static void Play(params (int color, int jump)[] board)
	{
		// Starting a game spends one life before the board is replaced.
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1");
		for (int i = 0; i < board.Length; i++)
			Gm.innerRing[i].Init(board[i].color, board[i].jump, i);
	}

	static void Settle() => TestHost.Until(() => !GameManager.animated);

	[Fact]
	public void MenuArrowsSwitchPagesAndBackGoesHomeClosesTheNoLifePopupThenTogglesQuit()
	{
		StartMain();
		TestHost.Run("tap Main/Menu/Tabs/Shop", "wait 0.5");
		Assert.False(MenuManager.IsHome());
		// Moving to another tab slides the whole menu sideways by one page width, 1080 units.
		Assert.Equal(-1080, Host.Find("Main/Menu").transform.localPosition.x, 1);
		TestHost.Run("tap Main/Menu/Tabs/Settings");
		Assert.True(MenuManager.IsSettings());
		TestHost.Run("key escape");
		Assert.True(MenuManager.IsHome());

		// With the NoLife popup open, back closes it before the quit prompt can show. Then each
		// back press toggles the quit prompt.
		MenuManager.instance.noLife.Show(false, true, false);
		TestHost.Run("key escape");
		Assert.False(MenuManager.instance.noLife.gameObject.activeSelf);
		GameObject quit = MenuManager.instance.QuitGameMenu;
		TestHost.Run("key escape");
		Assert.True(quit.activeSelf);
		TestHost.Run("key escape");
		Assert.False(quit.activeSelf);
		TestHost.Run("key escape", "tap Main/Menu/Quit/Yes");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClassicRoundClearsARunThenACombo()
	{
		StartMain();
		ExtendedPlayerPrefs.SetInt("bestscore", 50);
		int lives = LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives();
		// The green 3 at slot 4 lands on 7 beside two greens; closing up then joins three blues.
		Play((R, 1), (O, 1), (Y, 1), (B, 1), (G, 3), (B, 1), (G, 1), (G, 1), (B, 1), (O, 1), (Y, 1), (P, 1));
		// Starting the round spent one life.
		Assert.Equal(lives - 1, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		MusicManager music = MusicManager.instance;
		Assert.Contains(new[] { music.backgroundMusic, music.backgroundMusic2 }, s => s.isPlaying && s.clip == music.classicMusic);
		Assert.Equal("BEST 50", Host.Find("Main/Game/Best").GetComponent<UnityEngine.UI.Text>().text);

		TestHost.Run("tap Main/Game/Ring/Marble4");
		// Tapping the orb shows two target slots, 7 and 0.
		Assert.True(Gm.outerRing[7].gameObject.activeSelf && Gm.outerRing[0].gameObject.activeSelf);
		Assert.Equal(2, Gm.outerRing.Count(t => t.gameObject.activeSelf));
		TestHost.Run("drag Main/Game/Ring/Marble4 Main/Game/Ring/Target7");
		// The first run of three scores 30. The combo that follows as the ring closes up takes the
		// score to 90.
		TestHost.Until(() => Score == "30");
		TestHost.Until(() => Score == "90");
		Settle();
		// After closing up, the places run 0 to 11 again with no gaps.
		Assert.Equal(Enumerable.Range(0, 12), Gm.innerRing.Select(m => m.logic.place));
		// 90 beats the stored best of 50, so the celebration shows and the plain best label hides.
		Assert.True(Host.Find("Main/Game/NewBest/Celebration").activeSelf);
		Assert.False(Host.Find("Main/Game/Best").activeSelf);
		TestHost.Until(() => music.soundEffect.lastPlayed == music.newBestScore, 30);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RunAcrossIndexZeroClearsAndTheRestCloseUp()
	{
		StartMain();
		// The green at slot 9 with jump 3 wraps to slot 0, joining the greens at 0 and 1 into a
		// run across the wrap.
		Play((G, 1), (G, 1), (R, 1), (O, 1), (Y, 1), (B, 1), (P, 1), (R, 1), (O, 1), (G, 3), (Y, 1), (B, 1));
		Marble red = Gm.innerRing[2], blue = Gm.innerRing[11];
		TestHost.Run("drag Main/Game/Ring/Marble9 Main/Game/Ring/Target0");
		TestHost.Until(() => Score == "30");
		// Once the greens are cleared, the red from slot 2 moves to 0 and the blue from slot 11
		// moves to 8, three places back.
		Assert.Equal(0, red.logic.place);
		Assert.Equal(8, blue.logic.place);
		Settle();
		Assert.All(Gm.innerRing, m => Assert.True(m.logic.place >= 0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialOrbsCopyJumpAnywhereAndShuffle()
	{
		StartMain();
		// Slot 5 holds the copy orb, slot 8 the shuffle orb, and slot 10 the orb that can jump
		// anywhere.
		Play((R, 2), (O, 1), (Y, 1), (B, 1), (G, 1), (Black, -2), (P, 1), (R, 1), (Black, -3), (O, 1), (Y, -1), (B, 1));
		TestHost.Run("tap Main/Game/Ring/Marble5");
		Assert.Equal("Select an orb to copy.", PowerupManager.instance.hint.text);
		TestHost.Run("tap Main/Game/Ring/Marble0");
		Settle();
		// The copy orb takes slot 0's colour and jump, (R, 2).
		Assert.Equal((R, 2), (Gm.innerRing[5].logic.color, Gm.innerRing[5].logic.jump));

		Marble infinite = Gm.innerRing[10];
		TestHost.Run("drag Main/Game/Ring/Marble10 Main/Game/Ring/Target3");
		Settle();
		// The anywhere orb can land on a slot it could not reach by a jump, 3, and ends with jump
		// 0.
		Assert.Equal((3, 0), (infinite.logic.place, infinite.logic.jump));

		Marble shuffle = Gm.innerRing[8];
		TestHost.Run("tap Main/Game/Ring/Marble8");
		Assert.Equal("Tap again to shuffle.", PowerupManager.instance.hint.text);
		TestHost.Run("tap Main/Game/Ring/Marble8");
		// A shuffle scores 1. The shuffle orb ends at slot 0 as an ordinary orb.
		TestHost.Until(() => Score == "1");
		Settle();
		Assert.Same(shuffle, Gm.innerRing[0]);
		Assert.NotEqual(Marble.PWR_SHUFFLE, shuffle.logic.jump);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GameOverByItselfThenReplayThenByTheRestartDialogThenMenu()
	{
		StartMain();
		// Only slot 0 can move, so after its one move no move is left and the game ends by itself.
		Play((R, 1), (O, 0), (Y, 0), (G, 0), (B, 0), (P, 0), (R, 0), (O, 0), (Y, 0), (G, 0), (B, 0), (P, 0));
		TestHost.Run("drag Main/Game/Ring/Marble0 Main/Game/Ring/Target1");
		TestHost.Until(() => Gm.gameOver.gameObject.activeSelf);
		Assert.Contains("Title \"GAME OVER\"", Host.Show(Gm.gameOver.gameObject));
		Assert.Equal("HIGH SCORE: 0", Gm.gameOver.highScoreText.text);

		TestHost.Run("tap Main/Game/GameOver/Replay", "wait 1");
		Assert.False(Gm.gameOver.gameObject.activeSelf);
		// Two games from five lives leave three.
		Assert.Equal(3, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/No");
		Assert.False(Gm.restartDialog.activeSelf);
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes");
		Assert.True(Gm.gameOver.gameObject.activeSelf);
		TestHost.Run("tap Main/Game/GameOver/Menu");
		Assert.True(MenuManager.IsHome() && Host.Find("Main/Menu").activeSelf && !Host.Find("Main/Game").activeSelf);

		// The menu's music, then the game's again within a second: the game's plays on.
		TestHost.Run("tap Main/Menu/Home/Play", "wait 2");
		MusicManager music = MusicManager.instance;
		// Only one music source plays, and it plays the classic track.
		Assert.Equal(new[] { music.classicMusic }, new[] { music.backgroundMusic, music.backgroundMusic2 }.Where(s => s.isPlaying).Select(s => s.clip));
		Assert.Empty(Host.Exceptions);
	}
}
