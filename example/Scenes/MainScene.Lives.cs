// Lives in the Main scene: a LivesView on the home screen and in the game-over popup, and the no-life popup's buttons.
using System.Linq;
using QUADETRA.Lives;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildLives(GameObject home, GameObject gameOverLives, NoLifePopup noLife)
	{
		BuildLivesView(Make("Lives", home, 0, 300));
		BuildLivesView(gameOverLives);

		var popup = noLife.gameObject;
		Label("Title", popup, "Out of lives!");
		noLife.playButton = Button<PlayFunction>("Play", popup).gameObject;
		noLife.refillButton = Button<RefillLivesFunction>("Refill", popup, 0, -100).gameObject;
		noLife.refillTitle = Label("RefillTitle", popup, "", 0, -150);
		noLife.videoButton = Button<LifeRewardedVideoFunction>("Video", popup, 0, -250).gameObject;
	}

	// The hearts show as X (full), . (empty), the filling one as its percentage, and + for the extra life.
	static void BuildLivesView(GameObject go)
	{
		var view = go.AddComponent<LivesView>();
		view.fullLifeSprite = Blank("full life");
		view.emptyLifeSprite = Blank("empty life");
		view.extraLifeSprite = Blank("extra life");
		view.layer = 1 << 5;
		view.lifeSortingLayer = "UI";
		Label("DisplayText", go, "", 0, -60);
		var container = Make("LivesContainer", go);
		container.AddComponent<RectTransform>().sizeDelta = new Vector2(500, 100);
		Show(container, () => string.Join(" ", container.GetComponentsInChildren<LivesLife>().Select(life =>
		{
			var heart = life.transform.Find("Heart");
			if (life.GetComponent<SpriteRenderer>().sprite == view.extraLifeSprite) return "+";
			if (!heart.gameObject.activeSelf) return ".";
			float fill = heart.localScale.y;
			return fill >= 1 ? "X" : Mathf.RoundToInt(fill * 100) + "%";
		})));
	}
}
