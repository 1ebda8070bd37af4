/*
 * Base for buttons that need the network. A click runs ButtonClickAction only while Utils.IsOnline
 * is true; otherwise it shows a no-connectivity dialog, and closing that dialog raises the static
 * NoConnectivityDialogClosed event, which all such buttons share.
 */
using System;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;

public class BaseInternetButtonScript : BaseButtonScript
{
    public static event Action NoConnectivityDialogClosed;

    public override void ButtonClicked()
    {
        // Clicked is set before the online check, so a repeat click returns here while the flag is
        // set, whether or not the device is online.
        if (Clicked) return;
        Clicked = true;
        StartCoroutine(EnableClicking());

        if (Utils.IsOnline) ButtonClickAction();
        else ShowNoConnectivityDialog();
    }

    void ShowNoConnectivityDialog()
    {
        Cockpit.ShowNoConnectivityDialog(delegate
        {
            if (NoConnectivityDialogClosed != null) NoConnectivityDialogClosed();
        });
    }
}
