// Power-ups in the Main scene: the three buttons in the game's power-up bar (each with its uses, infinity icon and
// store button) and the store page over the game (Main/Game/Store/Page) with its buy, video and back buttons.
// A button shows "selected" while pressed; a store side icon shows "highlighted" for the page open.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// GameObject names of the three power-ups. Index i matches the actions, hints, use counts and
	/// store arrays in BuildPowerups.
	/// </summary>
	static readonly string[] PowerupNames = { "AddMoves", "MarbleBlaster", "ColorCrush" };

	static partial void BuildPowerups(GameObject panel, GameManager gm)
	{
		// Needs the PowerupManager that BuildGame put on Powerups; without it, manager is null and
		// the next line throws.
		var manager = panel.GetComponent<PowerupManager>();
		UnityAction[] powers = { manager.NewNumbers, manager.BlastMarble, manager.CrushColor };
		string[] hints = { "Tap an orb: the unreleased orbs get numbers.", "Tap an orb to blast it.", "Tap an orb to crush its colour." };
		// The start uses 3, 3 and 1 become each power-up's usesTotal, and 2, 2 and 1 become its
		// usesPerGame.
		int[] startUses = { 3, 3, 1 }, perGame = { 2, 2, 1 };

		// The store is a sibling of the panel under the panel's parent (Game), which puts the page
		// at Main/Game/Store/Page.
		var store = Make("Store", panel.transform.parent.gameObject).AddComponent<ScrollStore>();
		var page = store.page = Off(Make("Page", store.gameObject)).AddComponent<PowerupStore>();
		page.powerupNames = new[] { "Add Moves", "Marble Blaster", "Color Crush" };
		page.colors = new[] { Rgb(0x43A047), Rgb(0xE53935), Rgb(0x1E88E5) };
		// The store page's arrays share one index order: Add Moves sells ThreeAddMoves with 3 uses
		// at 0.99, Marble Blaster sells SevenMarbleBlaster with 7 uses at 1.99, and Color Crush
		// sells FiveColorCrush with 5 uses at 1.99.
		page.productIds = new[] { IAPProductEnum.ThreeAddMoves, IAPProductEnum.SevenMarbleBlaster, IAPProductEnum.FiveColorCrush };
		page.powerupsSprites = new[] { Blank("add moves"), Blank("marble blaster"), Blank("color crush") };
		page.powerupDescriptions = new[] { "New numbers for\\nthe unreleased orbs.", "Blast away\\none orb.", "Crush every orb\\nof a colour." };
		page.uses = new[] { 3, 7, 5 };
		page.prices = new[] { 0.99f, 1.99f, 1.99f };
		page.powerupText = Label("Name", page.gameObject, "", 0, 500);
		page.infoLocation = Make("Info", page.gameObject, -200, 200);
		var image = page.powerupImage = page.infoLocation.AddComponent<SpriteRenderer>();
		Show(page.infoLocation, () => image.sprite.name);
		page.powerupDescriptionText = Label("Description", page.gameObject, "", -200, 0);
		page.buyButton = Button<BuyPowerupFunction, ChangeTextColorButton>("Buy", page.gameObject);
		page.videoButton = Button<BuyPowerupFunction, ChangeTextColorButton>("Video", page.gameObject);
		foreach (var b in new[] { page.buyButton, page.videoButton })
			b.buttonText = b.GetComponent<Text>();
		page.buttonBackground = page.buyButton.gameObject.AddComponent<SpriteRenderer>();
		page.videoBackground = page.videoButton.gameObject.AddComponent<SpriteRenderer>();
		page.buyButton.transform.localPosition = new Vector3(-200, -300, 0);
		page.videoButton.transform.localPosition = new Vector3(-200, -450, 0);
		// Back sits at the page's top left, at (-400, 700).
		Button<GoBackFunction, ChangeTextColorButton>("Back", page.gameObject, "Back").transform.localPosition = new Vector3(-400, 700, 0);
		var side = Make("Side", page.gameObject, 350, 0);

		// Finds the Buttons child that BuildGame created, so panel must be the Powerups object.
		var buttons = panel.transform.Find("Buttons").gameObject;
		var pressed = Blank("pressed");
		manager.powerups = new Powerup[3];
		for (int i = 0; i < 3; i++)
		{
			// The buttons sit at x = (i - 1) * 300, which gives -300, 0 and 300.
			var go = Make(PowerupNames[i], buttons, (i - 1) * 300);
			go.AddComponent<Collider2D>();
			var p = manager.powerups[i] = go.AddComponent<Powerup>();
			p.icon = go.AddComponent<SpriteRenderer>();
			p.icon.sprite = p.defaultSprite = Blank(PowerupNames[i]);
			p.pressedSprite = pressed;
			// The button reads "selected" while its icon is the one shared pressed sprite,
			// compared by reference.
			Show(go, () => p.icon.sprite == pressed ? "selected" : "");
			p.power = new UnityEvent();
			// Each button's event calls the manager method at the same index: NewNumbers,
			// BlastMarble or CrushColor.
			p.power.AddListener(powers[i]);
			(p.usesTotal, p.usesPerGame, p.hint) = (startUses[i], perGame[i], hints[i]);
			p.num = Label("Uses", go, "", 0, -80);
			p.infinity = Make("Infinity", go, 0, -80).AddComponent<SpriteRenderer>();
			// The store button carries index i, which tells it which power-up's page to open.
			Button<ShowPowerupStoreFunction>("Store", go, 80, 80).powerup = i;

			// The side icons sit at y 300, 0 and -300. An icon reads "highlighted" once its x
			// scale is above 1.1.
			var item = Make(PowerupNames[i], side, 0, (1 - i) * 300);
			Show(item, () => item.transform.localScale.x > 1.1f ? "highlighted" : "");
			p.shopNum = Label("Uses", item, "", 0, -80);
			p.shopInfinity = Make("Infinity", item, 0, -80).AddComponent<SpriteRenderer>();
		}
	}
}
