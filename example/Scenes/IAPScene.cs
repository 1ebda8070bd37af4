// The services' test app: the purchases screen (C8).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The purchases screen: three buttons at y 100, 0 and -100, between the title and Back from
	/// DebugScreen.
	/// </summary>
	static void BuildIAPScene()
	{
		var canvas = DebugScreen("IAPScene", "IAP");
		var consumable = Button<PurchaseConsumableItemScript>("BuyConsumable", canvas, 0, 100);
		// The consumable button buys RefillPlays and the non-consumable one buys RemoveAds; each
		// label names its product.
		consumable.ConsumableItem = IAPProductEnum.RefillPlays;
		Label("Text", consumable.gameObject, "Buy consumable (refill plays)");
		var nonConsumable = Button<PurchaseNonConsumableItemScript>("BuyNonConsumable", canvas, 0, 0);
		nonConsumable.NonConsumableItem = IAPProductEnum.RemoveAds;
		Label("Text", nonConsumable.gameObject, "Buy non-consumable (remove ads)");
		Label("Text", Button<RestoreIAPButtonScript>("Restore", canvas, 0, -100).gameObject, "Restore purchases");
	}
}
