/*
 * A button that needs the network: it toggles the AdsManager banner, showing it on the first click
 * and hiding it on the next.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;

public class ShowHideBannerButtonScript : BaseInternetButtonScript
{
    #region Members

    /// <summary>
    /// Tracks only this instance's own calls and starts false on each new instance, so a banner
    /// shown or hidden elsewhere is not reflected here.
    /// </summary>
    private bool bannerIsShowing = false;

    #endregion

    protected override void ButtonClickAction()
    {
        if (bannerIsShowing)
        {
            SyncObject<AdsManager>.Instance.HideBanner();
            bannerIsShowing = false;
        }
        else
        {
            SyncObject<AdsManager>.Instance.ShowBanner();
            bannerIsShowing = true;
        }
    }
}
