// The "Main" scene's tutorial parts: the step counter, the skip button of a replay, the welcome intro that follows
// the first-launch tutorial, and the settings button that replays it.
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildTutorial(GameObject game, TutorialManager tutorial)
	{
		var counter = tutorial.counter = Off(Make("Step", tutorial.gameObject, 0, -120)).AddComponent<TutorialStep>();
		counter.bestScoreTitle = Label("Title", counter.gameObject);
		counter.bestScoreText = Label("Count", counter.gameObject);
		tutorial.hideDuringTutorial = new[] { Host.Find("Main/Game/Best"), Host.Find("Main/Game/Restart") };

		var skip = tutorial.skipButton;
		skip.AddComponent<GoBackFunction>();
		skip.AddComponent<ChangeTextColorButton>();
		skip.GetComponent<Text>().text = "SKIP";

		var welcome = tutorial.welcome = Off(Make("Welcome", game)).AddComponent<WelcomeAnimation>();
		welcome.firstWords = new[] { Word(welcome, "Jump", "JUMP"), Word(welcome, "Match", "MATCH"), Word(welcome, "Clear", "CLEAR") };
		welcome.logo = new[] { Word(welcome, "Logo", "QUADETRA") };
		welcome.tap = Word(welcome, "Tap", "TAP TO PLAY");
		welcome.tapBackground = Make("Pulse", welcome.gameObject).AddComponent<SpriteRenderer>();
		welcome.hideForAnimation = new[] { Host.Find("Main/Game/Ring"), Host.Find("Main/Game/Score"), Host.Find("Main/Game/Powerups") };

		Button<TutorialButtonFunction, ChangeTextColorButton>("Tutorial", Host.Find("Main/Menu/Settings"), "Tutorial");
	}

	// A sprite of the intro; the screen shows its word while it is mostly visible.
	static SpriteRenderer Word(WelcomeAnimation welcome, string name, string word)
	{
		var sprite = Make(name, welcome.gameObject).AddComponent<SpriteRenderer>();
		sprite.enabled = false;
		Show(sprite.gameObject, () => sprite.enabled && sprite.color.a > .5f ? word : "");
		return sprite;
	}
}
