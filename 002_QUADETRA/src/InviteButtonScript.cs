using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAProductUtils;
using QUADETRA.QUADETRAUtils;

public class InviteButtonScript : BaseInternetButtonScript
{
    public string InviteText = "#[Game Name] by Brightleaf Games";

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();
        // The field itself is overwritten, so variables are substituted on the first click only
        // and later clicks reuse the result.
        InviteText = CockpitPrefs.ReplaceMessageVars(InviteText);

        ProductUtils.ShowInviteView(InviteText, CockpitSettings.Instance.ShareSRDGameID);
    }
}
