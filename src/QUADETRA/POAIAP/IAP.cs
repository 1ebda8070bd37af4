using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;

namespace QUADETRA.POAIAP
{
	/// <summary>
	/// The store front over Google Play billing: purchases, restore and product data. Billing starts on the first
	/// call; calls made before it answers wait for it.
	/// </summary>
	public static class IAP
	{
		// The app's licence key from the Play console; none in this build.
		const string PublicKey = "";

		static bool started, ready;
		// Each runs with true once billing is supported, or with false when it is not.
		static List<Action<bool>> waiting = new List<Action<bool>>();
		static Action<bool> purchaseResult;
		static IAPProductEnum purchaseItem;
		static bool consuming;
		// Inventory queries in flight, answered in order: the owned purchases, or null on failure.
		static Queue<Action<List<GooglePurchase>>> queries = new Queue<Action<List<GooglePurchase>>>();

		static Dictionary<IAPProductEnum, string> Ids { get { return IAPAndroidProductIdDict.ProductEnumToProductId; } }

		/// <summary>
		/// onResult gets true once the store took the payment; a consumable is consumed first, so it can be bought
		/// again and a later restore does not grant it twice.
		/// </summary>
		public static void Purchase(IAPProductEnum item, Action<bool> onResult)
		{
			WhenReady(ok =>
			{
				if (!ok)
				{
					if (onResult != null) onResult(false);
					return;
				}
				purchaseResult = onResult;
				purchaseItem = item;
				GoogleIAB.purchaseProduct(Ids[item]);
			});
		}

		// onProductRestored runs once per restored product id.
		public static void RestoreIAP(Action<string> onProductRestored)
		{
			Query(purchases =>
			{
				if (purchases != null && onProductRestored != null)
					foreach (GooglePurchase p in purchases.Where(p => p.purchaseState == 0))
						onProductRestored(p.productId);
			});
		}

		public static void RequestProductData(Action<bool> onDone)
		{
			Query(purchases => { if (onDone != null) onDone(purchases != null); });
		}

		static void Query(Action<List<GooglePurchase>> onAnswer)
		{
			WhenReady(ok =>
			{
				if (!ok)
					onAnswer(null);
				else
				{
					queries.Enqueue(onAnswer);
					GoogleIAB.queryInventory(Ids.Values.ToArray());
				}
			});
		}

		static void WhenReady(Action<bool> call)
		{
			if (ready)
			{
				call(true);
				return;
			}
			waiting.Add(call);
			if (started)
				return;
			started = true;
			// Detached first, so a second start in the same process does not attach twice.
			GoogleIABManager.billingSupportedEvent -= BillingSupported;
			GoogleIABManager.billingSupportedEvent += BillingSupported;
			GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
			GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
			GoogleIABManager.queryInventorySucceededEvent -= InventoryAnswered;
			GoogleIABManager.queryInventorySucceededEvent += InventoryAnswered;
			GoogleIABManager.queryInventoryFailedEvent -= InventoryFailed;
			GoogleIABManager.queryInventoryFailedEvent += InventoryFailed;
			GoogleIABManager.purchaseSucceededEvent -= Purchased;
			GoogleIABManager.purchaseSucceededEvent += Purchased;
			GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
			GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
			GoogleIABManager.consumePurchaseSucceededEvent -= Consumed;
			GoogleIABManager.consumePurchaseSucceededEvent += Consumed;
			GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailed;
			GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailed;
			GoogleIAB.init(PublicKey);
		}

		static void BillingSupported()
		{
			ready = true;
			Release(true);
		}

		static void BillingNotSupported(string error)
		{
			Debug.LogWarning("IAP: billing not supported: " + error);
			started = false;
			Release(false);
		}

		static void Release(bool ok)
		{
			List<Action<bool>> calls = waiting;
			waiting = new List<Action<bool>>();
			foreach (Action<bool> call in calls)
				call(ok);
		}

		static void InventoryAnswered(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queries.Count > 0)
				queries.Dequeue()(purchases);
		}

		static void InventoryFailed(string error)
		{
			Debug.LogWarning("IAP: inventory query failed: " + error);
			if (queries.Count > 0)
				queries.Dequeue()(null);
		}

		static void Purchased(GooglePurchase purchase)
		{
			if (purchaseResult == null || purchase.productId != Ids[purchaseItem])
				return;
			if (IAPProductTypeDict.ProductEnumToProductType[purchaseItem] == IAPProductType.Consumable)
			{
				consuming = true;
				GoogleIAB.consumeProduct(purchase.productId);
			}
			else
				Finish(true);
		}

		static void PurchaseFailed(string error, int response)
		{
			Debug.LogWarning("IAP: purchase failed: " + error);
			Finish(false);
		}

		static void Consumed(GooglePurchase purchase)
		{
			if (consuming && purchase.productId == Ids[purchaseItem])
				Finish(true);
		}

		// Not consumed: the purchase stays owned, and the next restore grants it.
		static void ConsumeFailed(string error)
		{
			if (consuming)
				Finish(false);
		}

		static void Finish(bool success)
		{
			Action<bool> result = purchaseResult;
			purchaseResult = null;
			consuming = false;
			if (result != null)
				result(success);
		}
	}
}
