// The game's "Main" scene: menu, ring, popups, as its scene file would hold them (the ring in MainScene.Game.cs).
// The other areas add their parts through the hooks below, each in a file of its own (MainScene.Area.cs).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildPowerups(GameObject panel, GameManager gm);	// panel: Main/Game/Powerups (Hint, Buttons)
	static partial void BuildLives(GameObject home, GameObject gameOverLives, NoLifePopup noLife);	// LivesView: "DisplayText", "LivesContainer"
	static partial void BuildTimed(GameModeSelect mode, TimerHandler timer, GameObject timeFreeze);
	static partial void BuildTutorial(GameObject game, TutorialManager tutorial);
	static partial void BuildAchievements(GameObject page, SelectedAchievement details, NewAchievement notice);
	static partial void BuildShop(GameObject page, GameObject removeAds);
	static partial void BuildSettings(GameObject page);
	static partial void BuildAds(GameSceneManager scenes);	// the banner and the wait-for-ad block

	// Host side: what the screen shows of an object that Unity would only draw (a colour, a sprite).
	public class Look : Text
	{
		public Func<string> of;
		void Update() { text = of(); }
	}

	static Look Show(GameObject go, Func<string> of)
	{
		var look = go.AddComponent<Look>();
		look.of = of;
		return look;
	}

	static Sprite Blank(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);

	/// <summary>A button whose press component P (ChangeTextColorButton, SwitchSpriteButton...) calls T.</summary>
	static T Button<T, P>(string name, GameObject parent, string text = null) where T : BaseButtonScript where P : Component
	{
		var go = Make(name, parent);
		go.AddComponent<Collider2D>();
		var b = go.AddComponent<T>();
		go.AddComponent<P>();
		if (text != null) go.GetComponent<Text>().text = text;
		return b;
	}

	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static void BuildMain()
	{
		// Both start before Main's scripts: the menu opening stops the confetti and plays the menu music.
		var confetti = Make("Confetti").AddComponent<Confetti>();
		confetti.gameObject.AddComponent<ParticleSystem>();
		confetti.gameObject.AddComponent<ParticleSystem>();
		BuildMusic();

		var main = Make("Main");
		var scenes = main.AddComponent<GameSceneManager>();
		var gm = main.AddComponent<GameManager>();
		var menus = main.AddComponent<MenuManager>();
		gm.UICanvas = main.AddComponent<Canvas>();
		scenes.gameplay = BuildGame(main, gm, confetti);
		scenes.menu = BuildMenu(main, menus);

		scenes.banner = Make("Banner", main, 0, -900).AddComponent<Banner>();
		scenes.banner.gameObject.AddComponent<RectTransform>();
		scenes.banner.bannerHeight = 100;
		scenes.banner.removeAds = Off(Make("RemoveAds", scenes.banner.gameObject));
		scenes.banner.powerupInformation = Host.Find("Main/Game/Powerups/Hint");
		gm.newAchievement = Off(Make("NewAchievement", main)).AddComponent<NewAchievement>();
		scenes.waitForAdBlock = Off(Make("WaitForAd", main));
		scenes.waitForResponseBlock = Off(Make("WaitForStore", main));

		BuildPowerups(Host.Find("Main/Game/Powerups"), gm);
		BuildTutorial(scenes.gameplay, gm.tutorial);
		BuildLives(Host.Find("Main/Menu/Home"), gm.gameOver.livesView, menus.noLife);
		BuildTimed(Host.Find("Main/Menu/Home/Mode").GetComponent<GameModeSelect>(), gm.timer, gm.timeFreeze);
		BuildAchievements(Host.Find("Main/Menu/Achievements"), Host.Find("Main/Menu/Achievements/Details").GetComponent<SelectedAchievement>(), gm.newAchievement);
		BuildShop(Host.Find("Main/Menu/Shop"), scenes.banner.removeAds);
		BuildSettings(Host.Find("Main/Menu/Settings"));
		BuildAds(scenes);
	}

	// Kept across scene loads (MusicManager.Awake); shows the music playing.
	static void BuildMusic()
	{
		var go = Make("Music");
		var music = go.AddComponent<MusicManager>();
		music.soundEffect = go.AddComponent<AudioSource>();
		music.backgroundMusic = go.AddComponent<AudioSource>();
		music.backgroundMusic2 = go.AddComponent<AudioSource>();
		music.classicMusic = new AudioClip("classic");
		music.timedMusic = new AudioClip("timed");
		music.menuMusic = new AudioClip("menu");
		music.orbBump = new AudioClip("orb bump");
		music.orbsAdded = new AudioClip("orbs added");
		music.newAchievement = new AudioClip("new achievement");
		music.buttonClick = new AudioClip("click");
		music.newBestScore = new AudioClip("new best");
		music.blastOrbs = new AudioClip("blast");
		music.powerupActivated = new AudioClip("power-up");
		music.refillLives = new AudioClip("refill");
		music.emptyJump = new AudioClip("empty jump");
		// The first source holds the menu music and plays on awake, as the scene file sets it.
		music.backgroundMusic.clip = music.menuMusic;
		music.backgroundMusic.loop = music.backgroundMusic2.loop = true;
		music.backgroundMusic.Play();
		var sources = new[] { music.backgroundMusic, music.backgroundMusic2 };
		Show(go, () => string.Join(" + ", sources.Where(s => s.isPlaying).Select(s => s.clip.name).DefaultIfEmpty("off")));
	}

	// The menu panel slides as a whole between achievements, home, shop and settings (MenuManager.menus).
	static GameObject BuildMenu(GameObject main, MenuManager menus)
	{
		var menu = Make("Menu", main);
		menus.menus = menu;
		menus.movement = -1080;
		menus.home = 1;
		menus.minScreen = -1;

		var tabs = Make("Tabs", menu, 0, 800);
		var pressed = Blank("pressed");
		string[] names = { "Achievements", "Home", "Shop", "Settings" };
		menus.menuIndicators = new MenuChoiceButton[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var tab = Make(names[i], tabs, (i - 1.5f) * 250);
			tab.AddComponent<Collider2D>();
			var b = menus.menuIndicators[i] = tab.AddComponent<MenuChoiceButton>();
			b.menu = i;
			b.pressed = pressed;
			b.released = Blank("released");
			var sprite = tab.GetComponent<SpriteRenderer>();
			Show(tab, () => sprite.sprite == pressed ? "on" : "off");
			Make(names[i], menu, 1080 * (i - 1));
		}
		menus.achievementIndication = Make("New", menus.menuIndicators[0].gameObject);
		Make("Details", Host.Find("Main/Menu/Achievements")).AddComponent<SelectedAchievement>();

		var home = Host.Find("Main/Menu/Home");
		Button<PlayFunction, SwitchSpriteButton>("Play", home);
		var mode = Make("Mode", home, 0, -300).AddComponent<GameModeSelect>();
		mode.classic = Label("Classic", mode.gameObject, "CLASSIC").gameObject;
		mode.timed = Label("Timed", mode.gameObject, "TIMED").gameObject;
		mode.classicColor = new Color(0.2f, 0.6f, 1f);
		mode.timedColor = new Color(1f, 0.6f, 0.2f);

		var quit = menus.QuitGameMenu = Make("Quit", menu);
		Label("Question", quit, "Quit the game?");
		Button<QuitGameFunction, ChangeTextColorButton>("Yes", quit, "Yes");
		Button<HideObjectFunction, ChangeTextColorButton>("No", quit, "No").objectToHide = quit;

		menus.noLife = Off(Make("NoLife", menu)).AddComponent<NoLifePopup>();
		return menu;
	}
}
