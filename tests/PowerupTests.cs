/*
 * Plays the main game through the TestHost helpers to check the power-up bar. It covers choosing a
 * power-up, applying it to the next orb tapped, counting down its uses, and capping uses within
 * one game. It also covers the store page that opens when a power-up has no uses left. Play lays a
 * fixed board over the dealt one, so every tap hits a known orb, and Settle waits for the board
 * animation before anything is read. Dispose puts the billing stub back to unpaid after each test.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class PowerupTests : IDisposable
{
	/// <summary>
	/// xUnit disposes the class after each test, so a test that sets purchases to paid cannot leak
	/// that into the next one.
	/// </summary>
	public void Dispose() => GoogleIAB.TestAnswerPaid = false;

	/// <summary>
	/// Colour indices used in the board tuples.
	/// </summary>
	const int R = 0, O = 1, Y = 2, G = 3, B = 4, P = 5;
	const string Bar = "Main/Game/Powerups/Buttons/", Page = "Main/Game/Store/Page/";
	static GameManager Gm => GameManager.instance;
	static Text Hint => PowerupManager.instance.hint;
	/// <summary>
	/// activeInHierarchy is false when any parent is inactive, so this tells whether the object is
	/// really visible.
	/// </summary>
	static bool On(string path) => Host.Find(path).activeInHierarchy;

	static string StartMain(string data = null)
	{
		data = TestHost.Start("game", data);
		// Waits up to 600 steps for the main scene to reach its home menu before any tap.
		TestHost.Until(() => Host.CurrentScene == "Main" && MenuManager.IsHome(), 600);
		return data;
	}

	// Plays, then lays a known board (colour, jump per slot; jump 0: not released yet).
	static void Play()
	{
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1");
		(int, int)[] board = { (R, 1), (O, 0), (Y, 0), (G, 1), (B, 1), (P, 1), (R, 1), (O, 1), (Y, 1), (G, 1), (B, 1), (P, 1) };
		// Slots 1 and 2 get jump 0. AddMoves is expected to give them a jump, and every other slot
		// can move.
		for (int i = 0; i < board.Length; i++)
			Gm.innerRing[i].Init(board[i].Item1, board[i].Item2, i);
	}

	/// <summary>
	/// Checks made during the ring animation would see orbs still moving, so each action waits
	/// until it ends.
	/// </summary>
	static void Settle() => TestHost.Until(() => !GameManager.animated);

	[Fact]
	public void G6_APowerupAppliesOnTheNextOrbTapSpendsAUseAndTheUsesSurviveARestart()
	{
		string data = StartMain();
		Play();
		TestHost.Run("tap " + Bar + "AddMoves");
		Assert.Equal("selected", Shown(Bar + "AddMoves"));
		Assert.True(Hint.enabled && Gm.selectionModeNumbers);
		TestHost.Run("tap Main/Game/Ring/Marble5");
		Settle();
		// AddMoves gives every orb a jump; no zero is left. Its uses drop from 3 to 2, and the
		// hint goes away once the power-up is spent.
		Assert.DoesNotContain(Gm.innerRing, m => m.logic.jump == 0);
		Assert.Equal("2", Shown(Bar + "AddMoves/Uses"));
		Assert.False(Hint.enabled);

		Marble blasted = Gm.innerRing[5];
		TestHost.Run("tap " + Bar + "MarbleBlaster", "tap Main/Game/Ring/Marble5");
		TestHost.Until(() => Gm.scoreText.text != "0");
		Settle();
		// The blasted orb is replaced by a new one, and the score changes as it goes.
		Assert.NotSame(blasted, Gm.innerRing[5]);
		Assert.Equal("2", Shown(Bar + "MarbleBlaster/Uses"));

		string score = Gm.scoreText.text;
		TestHost.Run("tap " + Bar + "ColorCrush", "tap Main/Game/Ring/Marble3");
		TestHost.Until(() => Gm.scoreText.text != score);
		Settle();
		// Colour Crush starts with one use; spending it leaves zero and hides its button.
		Assert.Equal(0, PowerupManager.instance.powerups[2].usesTotal);
		Assert.False(On(Bar + "ColorCrush"));

		StartMain(data);
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1");
		// After a restart from the same save, the bar shows the spent counts: 2, 2, 0.
		Assert.Equal(new[] { "2", "2", "0" }, new[] { "AddMoves", "MarbleBlaster", "ColorCrush" }.Select(p => Shown(Bar + p + "/Uses")));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void G7_WithNoUsesThePageOpensBuyingUnpaidGivesNothingAVideoGivesOneAndBackCloses()
	{
		StartMain();
		Play();
		TestHost.Run("tap " + Bar + "ColorCrush", "tap Main/Game/Ring/Marble0");
		Settle();
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Replay", "wait 1");
		// With zero uses, tapping the power-up opens its store page instead of selecting it.
		TestHost.Run("tap " + Bar + "ColorCrush");
		Assert.False(ScrollStore.IsHome());
		Assert.Equal("Color Crush", Shown(Page + "Name"));
		Assert.Equal("highlighted", Shown(Page + "Side/ColorCrush"));
		Assert.Equal("5 FOR $1.99", Shown(Page + "Buy"));

		// Unpaid, Buy leaves 0 uses and the video adds 1. Once paid, Buy adds the five on offer,
		// so the count is 6, shown on both the bar and the page.
		TestHost.Run("tap " + Page + "Buy");
		Assert.Equal("0", Shown(Page + "Side/ColorCrush/Uses"));
		TestHost.Run("tap " + Page + "Video", "wait 1");
		Assert.Equal("1", Shown(Bar + "ColorCrush/Uses"));
		Assert.Equal("1", Shown(Page + "Side/ColorCrush/Uses"));
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap " + Page + "Buy");
		Assert.Equal("6", Shown(Bar + "ColorCrush/Uses"));
		TestHost.Run("tap " + Page + "Back");
		Assert.True(ScrollStore.IsHome());

		TestHost.Run("tap " + Bar + "AddMoves/Store");
		Assert.Equal("Add Moves", Shown(Page + "Name"));
		GameSceneManager.ActivateInfinitePowerups(); // as the paid shop item or its restore does
		Assert.True(On(Bar + "AddMoves/Infinity") && On(Page + "Side/AddMoves/Infinity"));
		// With infinite power-ups, an infinity mark replaces the use count and the Buy button.
		Assert.False(On(Bar + "AddMoves/Uses") || On(Page + "Buy"));
		TestHost.Run("key escape");
		Assert.True(ScrollStore.IsHome());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UsesPerGameCapsAPowerupUntilTheNextGame()
	{
		StartMain();
		Play();
		for (int i = 0; i < 2; i++)
		{
			TestHost.Run("tap " + Bar + "MarbleBlaster", "tap Main/Game/Ring/Marble6");
			Settle();
		}
		// After two blasts the button hides while one of its three uses is left. The next game
		// shows it again with 1.
		Assert.False(On(Bar + "MarbleBlaster"));
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Replay", "wait 1");
		Assert.Equal("1", Shown(Bar + "MarbleBlaster/Uses"));
	}

	[Fact]
	public void AnotherPowerupSwitchesASecondPressTheBackgroundOrNoOrbToRenumberCancelsWithoutSpending()
	{
		StartMain();
		Play();
		TestHost.Run("tap " + Bar + "AddMoves", "tap " + Bar + "MarbleBlaster");
		// Choosing a second power-up clears the first one's selected look and switches the
		// selection mode.
		Assert.Equal("", Shown(Bar + "AddMoves"));
		Assert.True(Gm.selectionModeMarble && !Gm.selectionModeNumbers);
		TestHost.Run("tap " + Bar + "MarbleBlaster");
		Assert.True(PowerupManager.IsReady() && !Gm.selectionModeMarble && !Hint.enabled);
		TestHost.Run("tap " + Bar + "ColorCrush", "tap Main/Game/Background");
		Assert.True(PowerupManager.IsReady() && !Gm.selectionModeColor);

		// Every slot gets jump 1, so AddMoves finds no orb to renumber and cancels.
		for (int i = 0; i < 12; i++)
			Gm.innerRing[i].Init(i % 6, 1, i);
		TestHost.Run("tap " + Bar + "AddMoves", "tap Main/Game/Ring/Marble0");
		Assert.True(PowerupManager.IsReady());
		// None of the cancels spent a use, so the starting 3, 3, 1 remain.
		Assert.Equal(new[] { "3", "3", "1" }, new[] { "AddMoves", "MarbleBlaster", "ColorCrush" }.Select(p => Shown(Bar + p + "/Uses")));
	}
}
