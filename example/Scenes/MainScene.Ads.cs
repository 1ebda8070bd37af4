// Ads in the Main scene: the banner with the room it takes, and the block that eats touches while an interstitial shows.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildAds(GameSceneManager scenes)
	{
		var banner = scenes.banner;
		var area = banner.GetComponent<RectTransform>();
		area.sizeDelta = new Vector2(1080, 1920);
		Show(banner.gameObject, () => banner.bannerOn ? "AD BANNER, play area " + area.sizeDelta.y + " high" : "");
		scenes.waitForAdBlock.AddComponent<TouchBlock>();
		Label("Text", scenes.waitForAdBlock, "(ad on screen)");
	}

	// Host side: a full-screen image in front of everything takes every touch while it is active.
	public class TouchBlock : MonoBehaviour
	{
		readonly List<Collider2D> blocked = new List<Collider2D>();

		void OnEnable()
		{
			foreach (var c in FindObjectsOfType<Collider2D>())
				if (c.enabled)
				{
					c.enabled = false;
					blocked.Add(c);
				}
		}

		void OnDisable()
		{
			foreach (var c in blocked)
				if (c != null) c.enabled = true;
			blocked.Clear();
		}
	}
}
