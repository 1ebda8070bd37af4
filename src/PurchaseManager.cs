/*
 * Routes in-app purchases and restores to game rewards. Init must run first, because it loads the
 * product id dictionary that every RestoreItem branch indexes, and it starts IAP restore with
 * RestoreItem as the handler. PurchaseItem shows a waiting state, starts the purchase and reports
 * the result to an optional callback. Restored consumables are granted and then consumed with
 * GoogleIAB so they can be bought again. Other ids unlock permanent features.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using QUADETRA.POAIAP;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAAudio;
using QUADETRA.QUADETRAUtils;


public static class PurchaseManager{
	
	private static Dictionary<IAPProductEnum, String> productEnumToProductId;
	
	private static Action<string> adx;
	
    /// <summary>
    /// These products are treated as permanent; a successful purchase of any of them calls
    /// Cockpit.AdsFreeAcquired, so each one also removes ads.
    /// </summary>
    private static List<IAPProductEnum> nonConsumables = new List<IAPProductEnum>()
    {
        IAPProductEnum.EndlessPlays,
        IAPProductEnum.GetAll,
        IAPProductEnum.OrbDoubler,
        IAPProductEnum.OrbDoublerAndEndlessPlays,
        IAPProductEnum.OrbDoublerAndTimeMode,
        IAPProductEnum.RemoveAds,
        IAPProductEnum.TimeMode,
        IAPProductEnum.TimeModeAndEndlessPlays,
        IAPProductEnum.InfinitePowerups,
        IAPProductEnum.InfinitePowerupsAndLives,
        IAPProductEnum.InfinitePowerupsAndTime,
    };
	
	public static void Init(){
		productEnumToProductId = IAPAndroidProductIdDict.ProductEnumToProductId;
		
		IAP.RestoreIAP( (productId) => RestoreItem(productId) );
	}
	
	public static void PurchaseItem(IAPProductEnum item, Action<bool> callback){
		GameSceneManager.StartWaitForIAP();
		Cockpit.WillLeaveForActions();
		IAP.Purchase(item, (success) => {
			// The waiting state ends whatever the outcome, and before the caller's callback runs.
			GameSceneManager.StopWaitForIAP();
			if(success){
				if(nonConsumables.Contains(item)){
					Cockpit.AdsFreeAcquired();
				}
			}else{
                Debug.LogWarning("purchase failde for item: " + item.ToString());
			}
			
			// The callback may be null; in that case the result is only logged, and only on
			// failure.
			if(callback!=null){
				callback(success);
			}
		});
	}
	
	public static void RestoreItem(string productId){
		// Each comparison indexes the dictionary, so a product enum missing from it throws
		// KeyNotFoundException before the later branches are tried.
		if(productId.Equals(productEnumToProductId[IAPProductEnum.RefillPlays])){
			GameSceneManager.RefillPlays();
			Prime31.GoogleIAB.consumeProduct(productId);
		}else if(productId.Equals(productEnumToProductId[IAPProductEnum.Orbs500])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.Orbs3000])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.Orbs6000])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.Orbs10000])){
            Debug.LogWarning("Buying orbs is no longer supported");
			Prime31.GoogleIAB.consumeProduct(productId);
		}else if(productId.Equals(productEnumToProductId[IAPProductEnum.ThreeAddMoves])){
			// PurchaseUses gets 0 for ThreeAddMoves, 1 for SevenMarbleBlaster and 2 for
			// FiveColorCrush.
			ScrollStore.PurchaseUses(0);
			Prime31.GoogleIAB.consumeProduct(productId);
		}else if(productId.Equals(productEnumToProductId[IAPProductEnum.SevenMarbleBlaster])){
			ScrollStore.PurchaseUses(1);
			Prime31.GoogleIAB.consumeProduct(productId);
		}else if(productId.Equals(productEnumToProductId[IAPProductEnum.FiveColorCrush])){
			ScrollStore.PurchaseUses(2);
			Prime31.GoogleIAB.consumeProduct(productId);

		}else{
			// Every id not matched as a consumable above reaches this point, so ads-free status is
			// granted before the bundle checks, including for ids later logged as unknown.
			Cockpit.AdsFreeAcquired();
			// GetAll is the only product here that grants all three: infinite power-ups, time mode
			// and infinite life.
			if(productId.Equals(productEnumToProductId[IAPProductEnum.GetAll])){
				GameSceneManager.ActivateInfinitePowerups();
				GameSceneManager.OpenTimeMode();
				GameSceneManager.GetInfiniteLife();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.InfinitePowerupsAndTime])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.OrbDoublerAndTimeMode])){
				GameSceneManager.ActivateInfinitePowerups();
				GameSceneManager.OpenTimeMode();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.InfinitePowerupsAndLives])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.OrbDoublerAndEndlessPlays])){
				GameSceneManager.ActivateInfinitePowerups();
				GameSceneManager.GetInfiniteLife();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.TimeModeAndEndlessPlays])){
				GameSceneManager.OpenTimeMode();
				GameSceneManager.GetInfiniteLife();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.InfinitePowerups])||
			    productId.Equals(productEnumToProductId[IAPProductEnum.OrbDoubler])){
				GameSceneManager.ActivateInfinitePowerups();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.TimeMode])){
				GameSceneManager.OpenTimeMode();
			}else if(productId.Equals(productEnumToProductId[IAPProductEnum.EndlessPlays])){
				GameSceneManager.GetInfiniteLife();
			}else if(!productId.Equals(productEnumToProductId[IAPProductEnum.RemoveAds])){ //Remove Ads Doesn't need anything else, since using it calls AdsFreeAcquired
				Debug.LogWarning("Unkown productId: " + productId);
			}
		}
	}
	
}
