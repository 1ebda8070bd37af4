/*
 * Same flow for the non-consumable product chosen in the Inspector. It calls
 * Cockpit.WillLeaveForActions, then IAP.Purchase, and forwards the success flag on its own static
 * event, which all instances share.
 */
using System;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;
using UnityEngine;


public class PurchaseNonConsumableItemScript : BaseInternetButtonScript
{
    #region Members

    public IAPProductEnum NonConsumableItem;

    #endregion

    public static event Action<bool> OnNonConsumableItemPurchased;

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();

        IAP.Purchase(NonConsumableItem, delegate(bool success)
        {
            if (OnNonConsumableItemPurchased != null)
            {
                OnNonConsumableItemPurchased(success);
            }
        });
    }
}
