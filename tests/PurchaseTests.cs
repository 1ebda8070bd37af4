/*
 * Checks purchases in the cockpit IAP debug scene and in the game's shop. It covers refusals while
 * the billing stub answers unpaid, buying once it answers paid, the bundle offer, and restoring
 * purchases. OpenIAPScene hooks the purchase and restore events to a list, so a test can compare
 * the outcomes with the order of its taps. Dispose sets the stub back to unpaid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prime31;
using QUADETRA.QUADETRACockpit;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class PurchaseTests : IDisposable
{
	// Whatever a test did to the store, the next finds it unpaid and empty.
	public void Dispose() => GoogleIAB.TestAnswerPaid = false;




	/// <summary>
	/// Waits up to 600 steps for the cockpit's main menu, then opens the IAP scene. The events are
	/// static, so each handler adds its line to the list the caller passed in.
	/// </summary>
	static void OpenIAPScene(List<string> results)
	{
		TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		TestHost.Run("tap MainMenuScene/IAP");
		Assert.Equal("IAPScene", Host.CurrentScene);
		PurchaseConsumableItemScript.OnConsumableItemPurchased += s => results.Add("consumable " + s);
		PurchaseNonConsumableItemScript.OnNonConsumableItemPurchased += s => results.Add("non-consumable " + s);
		RestoreIAPButtonScript.OnProductRestored += id => results.Add("restored " + id);
	}

	[Fact]
	public void C8_PurchasesAreRefusedRestoreFindsNothingAndBackReturns()
	{
		var results = new List<string>();
		OpenIAPScene(results);
		TestHost.Run("tap IAPScene/BuyConsumable", "tap IAPScene/BuyNonConsumable", "tap IAPScene/Restore");
		// Unpaid, both purchases report False, and the restore finds nothing, so it adds no line.
		Assert.Equal(new[] { "consumable False", "non-consumable False" }, results);

		TestHost.Run("tap IAPScene/Back");
		Assert.Equal("MainMenuScene", Host.CurrentScene);
		TestHost.Run("tap MainMenuScene/IAP", "key escape");
		Assert.Equal("MainMenuScene", Host.CurrentScene);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PaidConsumablesAreConsumedSoOnlyNonConsumablesStayOwnedAndRestore()
	{
		var results = new List<string>();
		OpenIAPScene(results);
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap IAPScene/BuyConsumable", "tap IAPScene/BuyConsumable", "tap IAPScene/BuyNonConsumable", "tap IAPScene/BuyNonConsumable", "tap IAPScene/Restore");
		// Each paid consumable is consumed, so it can be bought again and reports True twice. The
		// second non-consumable purchase reports False, and restore returns only the
		// non-consumable product.
		Assert.Equal(new[] { "consumable True", "consumable True", "non-consumable True", "non-consumable False", "restored en_removeads" }, results);
	}

	[Fact]
	public void G13_ShopItemsAreRefusedUnpaidAndThePaidBundleUnlocksAllThree()
	{
		StartMain();
		TestHost.Run("tap Main/Menu/Tabs/Shop");
		// Each shop item is tapped unpaid and must print the failure message.
		foreach (string item in new[] { "GetAll", "InfinitePowerups", "EndlessPlays", "TimeMode", "RemoveAds" })
			Assert.Contains("IAP: purchase failed", Said("tap Main/Menu/Shop/" + item));
		Assert.False(GameSceneManager.IsUnlimitedPowerupsActivated() || GameSceneManager.IsInfiniteLife() || GameSceneManager.IsTimeModeOpened() || Cockpit.AdsFree);
		Assert.Equal("$5.99", Shown("Main/Menu/Shop/GetAll/Price"));
		// The store-wait overlay stays hidden after the refused purchases.
		Assert.False(Host.Find("Main/WaitForStore").activeSelf);

		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Shop/GetAll");
		// The paid bundle turns on all three game unlocks and removes ads.
		Assert.True(GameSceneManager.IsUnlimitedPowerupsActivated() && GameSceneManager.IsInfiniteLife() && GameSceneManager.IsTimeModeOpened() && Cockpit.AdsFree);
		Assert.False(Host.Find("Main/Menu/Shop/GetAll").activeSelf);
		foreach (string item in new[] { "InfinitePowerups", "EndlessPlays", "TimeMode" })
		{
			// Each item the bundle covers is marked used and loses its price.
			Assert.Equal("used", Shown("Main/Menu/Shop/" + item + "/Inner"));
			Assert.False(Host.Find("Main/Menu/Shop/" + item + "/Price").activeSelf);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheBundleOffersWhatIsNotOwnedYet()
	{
		StartMain();
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Tabs/Shop", "tap Main/Menu/Shop/TimeMode");
		// With time mode owned, the bundle narrows to the two remaining unlocks at a lower price
		// and buys a different product.
		Assert.Equal("power-ups + lives", Shown("Main/Menu/Shop/GetAll/Inner"));
		Assert.Equal("$3.99", Shown("Main/Menu/Shop/GetAll/Price"));
		Assert.Contains("purchase en_infinitepowerupsandlives", Said("tap Main/Menu/Shop/GetAll"));
		Assert.True(GameSceneManager.IsUnlimitedPowerupsActivated() && GameSceneManager.IsInfiniteLife());
		Assert.False(Host.Find("Main/Menu/Shop/GetAll").activeSelf);
	}

	[Fact]
	public void RemovingAdsDuringPlayHidesTheBanner()
	{
		StartMain();
		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1", "tap Main/Banner/RemoveAds");
		Assert.True(Cockpit.AdsFree);
		Assert.False(Host.Find("Main/Banner/RemoveAds").activeSelf);
	}

	[Fact]
	public void G12_RestoreGrantsWhatTheStoreHoldsAndSaysSo()
	{
		StartMain();
		TestHost.Run("tap Main/Menu/Tabs/Settings");
		Assert.Contains("No Purchases found", Said("tap Main/Menu/Settings/Restore"));
		// Closes the no-purchases alert with its first button.
		TestHost.Run("answer 0");

		GoogleIAB.TestAnswerPaid = true;
		TestHost.Run("tap Main/Menu/Tabs/Shop", "tap Main/Menu/Shop/TimeMode");
		StartMain(); // a new install on the same store account: the start restores
		// The restore runs in the background after start, so the test waits up to 10 steps for
		// time mode to open.
		TestHost.Until(GameSceneManager.IsTimeModeOpened, 10);
		Assert.True(Cockpit.AdsFree);
		// The restore marks ads as removed, but endless lives stay locked because they were never
		// bought.
		Assert.False(GameSceneManager.IsInfiniteLife());
		TestHost.Run("tap Main/Menu/Tabs/Settings");
		Assert.Contains("All Purchases Successfully Restored", Said("tap Main/Menu/Settings/Restore"));
		Assert.Empty(Host.Exceptions);
	}
}
