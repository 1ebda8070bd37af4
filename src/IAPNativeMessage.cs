/*
 * Shows a native "Restore Purchases" dialog each time a Google Play inventory query finishes, for
 * as long as the handlers added by EnableMessageOnIAP stay subscribed. Pair each Enable with
 * DisableMessageOnIAP, because a second += subscribes the handlers again and the dialog would then
 * appear twice.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRANative;
using QUADETRA.QUADETRAUtils;
using System.Collections.Generic;

public static class IAPNativeMessage
{
    public static void EnableMessageOnIAP()
    {
        Prime31.GoogleIABManager.queryInventorySucceededEvent += SuccessNativeMessage;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += FailureNativeMessage;
    }

    public static void DisableMessageOnIAP()
    {
        Prime31.GoogleIABManager.queryInventorySucceededEvent -= SuccessNativeMessage;
        Prime31.GoogleIABManager.queryInventoryFailedEvent -= FailureNativeMessage;
    }

    /// <summary>
    /// A successful query is reported only while the settings menu is open, and any non-empty
    /// purchase list counts as restored.
    /// </summary>
    static void SuccessNativeMessage(List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> info)
    {
        if (MenuManager.IsSettings())
        {
            if (purchases.Count > 0)
            {
                OperationStatusNativeMessage(true);
            }
            else
            {
                OperationStatusNativeMessage(false);
            }
        }
    }

    /// <summary>
    /// A failed query shows the "No Purchases found" message whichever menu is open.
    /// </summary>
    static void FailureNativeMessage(string error)
    {
        OperationStatusNativeMessage(false);
    }

    static void OperationStatusNativeMessage(bool success)
    {
        Cockpit.WillLeaveForActions();
        if (success)
        {
            SingletonGO<DialogManager>.Instance.Message("Restore Purchases", "All Purchases Successfully Restored", "OK", null);
        }
        else
        {
            SingletonGO<DialogManager>.Instance.Message("Restore Purchases", "No Purchases found", "OK", null);
        }
    }
}
