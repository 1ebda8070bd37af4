/*
 * A button that needs the network: it asks the AdsManager instance to show an interstitial for the
 * pop value chosen in the Inspector.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;

public class ShowAdButtonScript : BaseInternetButtonScript
{
    #region Members

    public POPs pop;

    #endregion

    protected override void ButtonClickAction()
    {
        AdsManager adsManager = SyncObject<AdsManager>.Instance;
        adsManager.ShowInterstitial(pop);
    }
}
