// Stand-in for Prime31's Google Play billing plugin. The store answers unpaid: a purchase is refused and the
// inventory holds no purchases. Answers come in a later frame on the main thread, as the plugin's events do.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIns;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		static bool answerPaid;
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
		static int orders;

		// Tests only: true makes the store answer paid (a purchase succeeds and is owned until consumed). Setting it
		// either way starts an empty store. Nothing in the game, the stand-ins or the host sets it.
		public static bool TestAnswerPaid
		{
			get { return answerPaid; }
			set { answerPaid = value; owned.Clear(); }
		}

		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB: init");
			// Billing is always reported supported here, while the plugin raises
			// billingNotSupportedEvent on a device whose store cannot bill.
			PluginRunner.Later(GoogleIABManager.RaiseBillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = owned.Where(p => skus.Contains(p.productId)).ToList();
			// Every sku asked for comes back as a product titled with its own id at a fixed price
			// of $0.99; the store lists only products set up for the app, with their own titles
			// and prices, and can answer with queryInventoryFailedEvent instead.
			List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s, title = s, price = "$0.99" }).ToList();
			Debug.Log("GoogleIAB: inventory of " + skus.Length + " products, " + purchases.Count + " owned");
			PluginRunner.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("GoogleIAB: purchase " + sku);
			if (!answerPaid)
				PluginRunner.Later(() => GoogleIABManager.RaisePurchaseFailed("purchase refused", 6));
			else if (owned.Any(p => p.productId == sku))
				PluginRunner.Later(() => GoogleIABManager.RaisePurchaseFailed("item already owned", 7));
			else
			{
				GooglePurchase purchase = new GooglePurchase { productId = sku, orderId = "TEST." + ++orders, purchaseState = 0 };
				owned.Add(purchase);
				PluginRunner.Later(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
			}
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("GoogleIAB: consume " + sku);
			GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
			if (purchase == null)
				PluginRunner.Later(() => GoogleIABManager.RaiseConsumeFailed("item not owned"));
			else
			{
				owned.Remove(purchase);
				PluginRunner.Later(() => GoogleIABManager.RaiseConsumeSucceeded(purchase));
			}
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
		internal static void RaisePurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void RaiseConsumeSucceeded(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void RaiseConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public class GooglePurchase
	{
		public string productId { get; set; }
		public string orderId { get; set; }
		// 0 purchased, 1 canceled, 2 refunded (Google Play's codes)
		public int purchaseState { get; set; }

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId + ", purchaseState: " + purchaseState;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string price { get; set; }
		public string title { get; set; }

		public override string ToString()
		{
			return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price;
		}
	}
}
