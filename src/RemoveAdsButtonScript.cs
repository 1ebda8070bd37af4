/*
 * Remove-ads button: a click buys the RemoveAds product, and on success tells Cockpit that the
 * ad-free state was acquired and hides the banner. ShowVerifyDialog offers the same purchase
 * behind a confirmation dialog, with onDialogClose as its callback.
 */
using QUADETRA.QUADETRACockpit;
using System;
using QUADETRA.QUADETRANative;
using UnityEngine;

public class RemoveAdsButtonScript : BaseInternetButtonScript
{
    static Action<bool> purchaseCallback;

    protected override void ButtonClickAction ()
	{
		PurchaseRemoveAds ();
	}

    void PurchaseRemoveAds()
    {
        PurchaseManager.PurchaseItem(IAPProductEnum.RemoveAds, success =>
        {
            if (success)
            {
                QUADETRA.QUADETRACockpit.Cockpit.AdsFreeAcquired();
                GameSceneManager.HideBanner();
            }
        });
    }

    void ShowVerifyDialog()
    {
        Cockpit.WillLeaveForActions();
        QUADETRA.QUADETRAUtils.SingletonGO<DialogManager>.Instance.Dialog("Remove ads", 
            "Remove all ads for just $1.99?", "No thanks", "Sure!", onDialogClose);
    }

    void onDialogClose(string result)
    {
        // Only the result "1" starts the purchase; any other answer closes the dialog without
        // buying.
        if (result == "1")
        {
            PurchaseRemoveAds();
        }
    }
}
