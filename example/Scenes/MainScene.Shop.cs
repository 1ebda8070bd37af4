// Purchases in the Main scene: the shop page's items, the banner's remove-ads button and the settings' restore.
// Each item's inner sprite shows as its name ("used" once owned; the bundle's variant), its price beside it.
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildShop(GameObject page, GameObject removeAds)
	{
		var all = ShopItem<PurchaseAllItemFunction>("GetAll", page, 300, "all", out var allInner, out var allPrice);
		(all.innerButton, all.priceLabel) = (allInner, allPrice);
		all.withNoDoubler = Blank("time + lives");
		all.withNoTimeMode = Blank("power-ups + lives");
		all.withNoInfiniteLife = Blank("power-ups + time");
		all.price = 5.99f;
		all.priceWithNoDoubler = all.priceWithNoTimeMode = all.priceWithNoInfiniteLife = 3.99f;

		var used = Blank("used");
		var doubler = ShopItem<PurchaseDoublerItemFunction>("InfinitePowerups", page, 150, "power-ups", out var doublerInner, out var doublerPrice);
		(doubler.innerButton, doubler.priceLabel, doubler.used, doubler.price) = (doublerInner, doublerPrice, used, 2.99f);
		var lives = ShopItem<PurchaseInfiniteLivesItemFunction>("EndlessPlays", page, 0, "endless plays", out var livesInner, out var livesPrice);
		(lives.innerButton, lives.priceLabel, lives.used, lives.price) = (livesInner, livesPrice, used, 2.99f);
		var time = ShopItem<PurchaseTimeModeItemFunction>("TimeMode", page, -150, "time mode", out var timeInner, out var timePrice);
		(time.innerButton, time.priceLabel, time.used, time.price) = (timeInner, timePrice, used, 1.99f);

		Button<RemoveAdsButtonScript, ChangeTextColorButton>("RemoveAds", page, "Remove ads $1.99").transform.localPosition = new Vector3(0, -300, 0);
		removeAds.AddComponent<Collider2D>();
		removeAds.AddComponent<RemoveAdsButtonScript>();
		removeAds.AddComponent<CallOnPressButton>();
		Label("Text", removeAds, "Remove ads");

		Button<RestoreIAPButtonScript, ChangeTextColorButton>("Restore", Host.Find("Main/Menu/Settings"), "Restore purchases").transform.localPosition = new Vector3(0, -400, 0);
	}

	// An item: the button with its pressed inner sprite ("Inner", shown by name) and its price label ("Price").
	static T ShopItem<T>(string name, GameObject page, float y, string sprite, out SpriteRenderer inner, out Text price) where T : BaseButtonScript
	{
		var item = Button<T, PressedSettingButton>(name, page);
		item.transform.localPosition = new Vector3(0, y, 0);
		var renderer = inner = Make("Inner", item.gameObject).AddComponent<SpriteRenderer>();
		item.GetComponent<PressedSettingButton>().innerButton = inner.gameObject;
		renderer.sprite = Blank(sprite);
		Show(inner.gameObject, () => renderer.sprite.name);
		price = Label("Price", item.gameObject, "", 200);
		return item;
	}
}
