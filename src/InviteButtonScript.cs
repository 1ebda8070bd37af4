/*
 * Opens an invite view on click, passing InviteText with its variables replaced and the configured
 * ShareSRDGameID.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAProductUtils;
using QUADETRA.QUADETRAUtils;

public class InviteButtonScript : BaseInternetButtonScript
{
    public string InviteText = "#[Game Name] by Brightleaf Games";

    protected override void ButtonClickAction()
    {
        // Notifies Cockpit first, before the invite view opens.
        Cockpit.WillLeaveForActions();
        ProductUtils.ShowInviteView(CockpitPrefs.ReplaceMessageVars(InviteText), CockpitSettings.Instance.ShareSRDGameID);
    }
}
