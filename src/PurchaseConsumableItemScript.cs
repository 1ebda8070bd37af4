/*
 * A button that needs the network: it calls Cockpit.WillLeaveForActions, then buys the consumable
 * chosen in the Inspector through IAP. The result is raised on a static event that all instances
 * share, so listeners cannot tell which button started the purchase.
 */
using System;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;
using UnityEngine;

public class PurchaseConsumableItemScript : BaseInternetButtonScript
{
    #region Members

    public IAPProductEnum ConsumableItem;

    #endregion

    public static event Action<bool> OnConsumableItemPurchased;

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();

        IAP.Purchase(ConsumableItem, delegate(bool success)
        {
            if (OnConsumableItemPurchased != null)
            {
                OnConsumableItemPurchased(success);
            }
        });
    }
}
