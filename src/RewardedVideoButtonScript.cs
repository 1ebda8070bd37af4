/*
 * A button that needs the network: it plays a rewarded video through the AdsManager instance when
 * one is available, and otherwise only writes a debug log, so the player sees no response.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;

public class RewardedVideoButtonScript : BaseInternetButtonScript
{
    protected override void ButtonClickAction()
    {
        AdsManager adsManager = SyncObject<AdsManager>.Instance;
        if (adsManager.HasRewardedVideo())
        {
            adsManager.ShowRewardedVideo();
        }
        else
        {
            Logger.d(Logger.Type.Cockpit, "Rewarded video not available.");
        }
    }
}
