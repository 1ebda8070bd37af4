// The services' test app: the ads screen (C7), and the cross-promotion canvas prefabs that CrossPromotion loads.
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildAdsScene()
	{
		var canvas = DebugScreen("AdsScene", "Ads");
		var showAd = Button<ShowAdButtonScript>("ShowAd", canvas, 0, 100);
		showAd.pop = POPs.G;
		Label("Text", showAd.gameObject, "Interstitial (G)");
		Label("Text", Button<ShowHideBannerButtonScript>("Banner", canvas, 0, 0).gameObject, "Banner on/off");
		Label("Text", Button<RewardedVideoButtonScript>("RewardedVideo", canvas, 0, -100).gameObject, "Rewarded video");
	}

	// "CP Canvas V" / "CP Canvas H": the creative in "CP Image"; its buttons are CPCanvas's
	// (tap CPCanvas(Clone) CPOkClicked / CPAllClicked / CPCancelClicked).
	static partial void RegisterPrefabs()
	{
		foreach (string name in new[] { "CP Canvas V", "CP Canvas H" })
			Host.RegisterPrefab(name, () =>
			{
				var cp = Make("CPCanvas");
				cp.AddComponent<Canvas>();
				cp.AddComponent<CPCanvas>();
				Make("CP Image", cp).AddComponent<Image>();
				return cp;
			});
	}
}
