/*
 * Plays a rewarded video when one is available, and otherwise only logs that none is.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine;
using Logger = QUADETRA.QUADETRALogger.Logger;

public class LifeRewardedVideoFunction : BaseInternetButtonScript
{
    protected override void ButtonClickAction()
    {
        // Marks the video as a life reward; it is set before the check, so it stays set even when
        // no video plays.
        GameSceneManager.rewardedVideoForLife = true;
        AdsManager ads = AdsManager.Instance;
        if (ads.HasRewardedVideo())
            ads.ShowRewardedVideo();
        else
            Logger.d(Logger.Type.Cockpit, "Rewarded video not available.");
    }
}
