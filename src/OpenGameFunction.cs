/*
 * Opens the store page of the package named in AndroidPackageName, after calling
 * Cockpit.WillLeaveForActions.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;

public class OpenGameFunction : BaseInternetButtonScript
{
    public string IosAppId;
    public string AndroidPackageName;

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AndroidPackageName);
    }
}
