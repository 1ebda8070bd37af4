// The "Main" scene's game panel: the ring of 12 marbles and their 12 jump targets, the score, the best score and
// its animation, the power-up panel, the restart dialog and the game-over popup.
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	// Six colours (the level rows use up to 6) and their colour-blind counterparts, with the names the screen shows.
	static readonly (int rgb, string name)[] Normal = { (0xE53935, "red"), (0xFB8C00, "orange"), (0xFDD835, "yellow"), (0x43A047, "green"), (0x1E88E5, "blue"), (0x8E24AA, "purple"), (0x00ACC1, "cyan") };
	/// <summary>
	/// Colorblind keeps Normal's order, so entry i of one matches entry i of the other. BuildGame
	/// turns both into GameManager's two colour arrays.
	/// </summary>
	static readonly (int rgb, string name)[] Colorblind = { (0xD55E00, "vermillion"), (0xE69F00, "amber"), (0xF0E442, "lemon"), (0x009E73, "teal"), (0x56B4E9, "sky"), (0xCC79A7, "pink"), (0x0072B2, "navy") };
	/// <summary>
	/// Only Name uses Plain, which adds black and white as candidate names next to the hues.
	/// </summary>
	static readonly (int rgb, string name)[] Plain = { (0, "black"), (0xFFFFFF, "white") };

	/// <summary>
	/// Unpacks a 0xRRGGBB int into a Color with channels from 0 to 1 and alpha 1. For example,
	/// 0xE53935 gives r 229/255 ≈ 0.90, g 57/255 ≈ 0.22 and b 53/255 ≈ 0.21.
	/// </summary>
	static Color Rgb(int v) => new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);

	// The name of the nearest colour.
	static string Name(Color c) => Normal.Concat(Colorblind).Concat(Plain)
		.OrderBy(n => { Color d = Rgb(n.rgb) - c; return d.r * d.r + d.g * d.g + d.b * d.b; }).First().name;

	/// <summary>
	/// Builds the Game object under main, wires every reference it gives GameManager, and returns
	/// Game so the caller can attach further parts to it.
	/// </summary>
	static GameObject BuildGame(GameObject main, GameManager gm, Confetti confetti)
	{
		var game = Make("Game", main);
		// The marble colours keep Normal's order and the colour-blind set keeps Colorblind's
		// order, one Color per entry.
		gm.marbleColors = Normal.Select(n => Rgb(n.rgb)).ToArray();
		gm.marbleColorblind = Colorblind.Select(n => Rgb(n.rgb)).ToArray();
		gm.powerUpSprites = new[] { Blank("infinite"), Blank("copy"), Blank("shuffle") };
		gm.scoreEffectPrefab = Host.Asset(() => new GameObject("Points").AddComponent<ScoreEffect>());

		// The background gets a Collider2D, like every tappable object here. TouchBlock disables
		// such colliders to take touches away.
		Make("Background", game).AddComponent<Collider2D>().gameObject.AddComponent<Background>();
		gm.scoreText = Label("Score", game, "0");
		gm.bestScoreText = Make("Best", game, 0, -120).AddComponent<BestScore>();
		gm.specialCombo = Off(Label("Combo", game, "SUPER COMBO!", 0, 150).gameObject).AddComponent<SpecialComboText>();
		// The new-best animation shares the score label. It switches its back colour between white
		// and the gold (1, 0.8, 0.2), and its celebration label plays a 1.8-second BestScore
		// state.
		var best = gm.bestScoreAnimation = Make("NewBest", game).AddComponent<BestScoreAnimation>();
		best.score = gm.scoreText;
		best.backColor = best.GetComponent<Image>();
		best.defaultColor = Color.white;
		best.bestColor = new Color(1f, 0.8f, 0.2f);
		best.confetti = confetti;
		best.bestScoreAnimation = Off(Label("Celebration", best.gameObject, "NEW BEST!").gameObject).AddComponent<Animator>();
		best.bestScoreAnimation.AddState("BestScore", 1.8f);

		var ring = Make("Ring", game);
		// All 12 marble Animators share this one copy behaviour instance and this one destroy
		// behaviour instance.
		StateMachineBehaviour copy = ScriptableObject.CreateInstance<CopyMarbleAnimation>(), destroy = ScriptableObject.CreateInstance<DestroyMarble>();
		gm.innerRing = new Marble[12];
		// Marble i and target i both sit at GetCirclePosition(i, 12), so each target shares its
		// marble's position.
		for (int i = 0; i < 12; i++)
			gm.innerRing[i] = BuildMarble(ring, i, copy, destroy);
		gm.outerRing = new SmallMarble[12];
		for (int i = 0; i < 12; i++)
		{
			var target = gm.outerRing[i] = Off(Make("Target" + i, ring)).AddComponent<SmallMarble>();
			target.transform.localPosition = Animations.GetCirclePosition(i, 12);
			var sprite = target.background = target.gameObject.AddComponent<SpriteRenderer>();
			// A target reads as the name of the listed colour nearest to its sprite's colour.
			Show(target.gameObject, () => Name(sprite.color));
		}

		Button<ResetFunction>("Restart", game, 400, 800);
		var powerups = Make("Powerups", game, 0, -750);
		// The power-up hint label is created and then hidden at once.
		powerups.AddComponent<PowerupManager>().hint = Label("Hint", powerups);
		powerups.GetComponent<PowerupManager>().hint.enabled = false;
		// hideOnSelect holds the Buttons child of Powerups. BuildPowerups later finds it by that
		// name and fills it with the three power-up buttons.
		gm.hideOnSelect = new[] { Make("Buttons", powerups) };
		gm.timer = Off(Make("Timer", game)).AddComponent<TimerHandler>();
		gm.timeFreeze = Off(Make("TimeFreeze", game));
		gm.tutorial = Make("Tutorial", game).AddComponent<TutorialManager>();
		gm.tutorial.skipButton = Off(Make("Skip", gm.tutorial.gameObject));

		// The restart dialog asks whether to end the game: Yes confirms the reset and No goes
		// back.
		var dialog = gm.restartDialog = Off(Make("RestartDialog", game));
		Label("Question", dialog, "End this game?");
		Button<ConfirmResetFunction, ChangeTextColorButton>("Yes", dialog, "Yes");
		Button<GoBackFunction, ChangeTextColorButton>("No", dialog, "No");
		gm.gameOver = BuildGameOver(game);
		return game;
	}

	/// <summary>
	/// Puts the collider, the Look, the Marble and all seven of its renderers on a single
	/// GameObject.
	/// </summary>
	static Marble BuildMarble(GameObject ring, int i, StateMachineBehaviour copy, StateMachineBehaviour destroy)
	{
		var go = Make("Marble" + i, ring);
		go.transform.localPosition = Animations.GetCirclePosition(i, 12);
		go.AddComponent<Collider2D>();
		var look = go.AddComponent<Look>();
		var m = go.AddComponent<Marble>();
		m.numberObject = go.AddComponent<Text>();
		m.shadow = go.AddComponent<SpriteRenderer>();
		m.brightSpot = go.AddComponent<SpriteRenderer>();
		m.background = go.AddComponent<SpriteRenderer>();
		m.selected = go.AddComponent<SpriteRenderer>();
		m.animationLayer = go.AddComponent<SpriteRenderer>();
		m.powerupImage = go.AddComponent<SpriteRenderer>();
		m.gray = go.AddComponent<SpriteRenderer>();
		// Of the seven renderers, only the selected mark and the power-up image start disabled.
		m.selected.enabled = m.powerupImage.enabled = false;
		var animator = go.GetComponent<Animator>();
		// The hint and blink states carry the names HintAnimationEnded and BlinkAnimationEnded.
		// CopyMarble runs the shared copy behaviour, and four 0.4-second states, DestroyMarble0 to
		// DestroyMarble3, run the shared destroy behaviour.
		animator.AddState("lightSwipeA", .5f, null, "HintAnimationEnded");
		animator.AddState("lightSwipeB", .5f, null, "BlinkAnimationEnded");
		animator.AddState("CopyMarble", .5f, new[] { copy }, null);
		for (int k = 0; k < 4; k++)
			animator.AddState("DestroyMarble" + k, .4f, new[] { destroy }, null);
		// e.g. Marble3 "slot 7 red selected" "5": where it sits now, what it looks like, then its number.
		look.of = () => m.logic.place < 0 ? "removed" : "slot " + m.logic.place + " " + (m.background.enabled ? Name(m.background.color) : "")
			+ (m.powerupImage.enabled ? " " + m.powerupImage.sprite.name : "") + (m.selected.enabled ? " selected" : "") + (m.gray.enabled ? " gray" : "");
		// The Look reads m.logic on every call. For a marble at slot 2 with its background off,
		// power-up sprite "copy" and gray on, it reads "slot 2  copy gray", with two spaces
		// because the colour part is empty.
		return m;
	}

	/// <summary>
	/// The game-over popup holds both a classic set and a new-best set of background and title. It
	/// also holds the score labels, the lives area, and the replay, refill, video, share and menu
	/// buttons.
	/// </summary>
	static GameOverPopup BuildGameOver(GameObject game)
	{
		var over = Off(Make("GameOver", game)).AddComponent<GameOverPopup>();
		var g = over.gameObject;
		over.classicBackground = Make("Background", g);
		over.newBestBackground = Make("BestBackground", g);
		over.classicTitle = Label("Title", g, "GAME OVER").gameObject;
		over.newBestTitle = Label("BestTitle", g, "NEW BEST!").gameObject;
		over.scoreText = Label("Score", g);
		over.highScoreText = Label("HighScore", g);
		over.newBestColor = new Color(1f, 0.8f, 0.2f);
		over.livesView = Make("Lives", g);
		over.replyButton = Button<ReplayFunction, SwitchSpriteButton>("Replay", g).gameObject;
		over.refillButton = Button<RefillLivesFunction>("Refill", g).gameObject;
		over.refillTitle = Label("RefillTitle", g);
		// HideOnPressButton's innerButton is the video button's own GameObject, the same one
		// stored as the popup's videoButton.
		var video = Button<LifeRewardedVideoFunction, HideOnPressButton>("Video", g).GetComponent<HideOnPressButton>();
		video.innerButton = over.videoButton = video.gameObject;
		over.shareButton = Button<ShareImageButtonScript>("Share", g);
		over.shareBestButton = Button<ShareImageButtonScript>("ShareBest", g);
		// Each mode's best-score image is a 1×1 texture.
		over.bestClassic = new Texture2D(1, 1);
		over.bestTimed = new Texture2D(1, 1);
		over.sparkles = new[] { Make("Sparkle1", g).AddComponent<SparkleAnimation>(), Make("Sparkle2", g).AddComponent<SparkleAnimation>() };
		// The Menu button is not stored on the popup.
		Button<OpenMenuFunction, SwitchSpriteButton>("Menu", g);
		return over;
	}
}
