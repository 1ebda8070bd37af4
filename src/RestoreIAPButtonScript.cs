/*
 * A button that needs the network: it asks IAP to restore purchases, and each product ID passed
 * back is logged and raised through the static OnProductRestored event.
 */
using System;
using QUADETRA.POAIAP;
using QUADETRA.QUADETRALogger;

public class RestoreIAPButtonScript : BaseInternetButtonScript
{
    public static event Action<string> OnProductRestored;

    protected override void ButtonClickAction()
    {
        IAP.RestoreIAP(delegate(string productId)
        {
            Logger.d(Logger.Type.Cockpit, "IAP restored: " + productId);
            if (OnProductRestored != null)
                OnProductRestored(productId);
        });
    }
}
