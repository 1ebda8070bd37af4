/*
 * Settings object holding ad configuration: whether rewarded video and banners are available, the
 * banner position (bottom center unless changed), and the MoPub ad unit identifiers. Android and
 * iOS have separate identifiers, and iPhone and iPad have separate banner units.
 */
using System;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
    public class AdsManagerSettings : SettingsObject<AdsManagerSettings>
    {
        public bool rewardedVideoAvailable = false;
        public bool bannerAvailable = false;

        public MoPubAdPosition bannerPosition = MoPubAdPosition.BottomCenter;

        public String androidMoPubBannerAdUnit = "YOUR_ANDROID_MOPUB_BANNER_AD_UNIT";
        public String androidMoPubInterstitialAdUnit = "YOUR_ANDROID_MOPUB_INTERSTITIAL_AD_UNIT";
        public String androidMoPubRewardedVideoAdUnit = "YOUR_ANDROID_MOPUB_REWARDED_VIDEO_AD_UNIT";

        public String iPhoneMoPubBannerAdUnit = "DefaultDbName";
        public String iPadMoPubBannerAdUnit = "YOUR_IPAD_MOPUB_BANNER_AD_UNIT";
        public String iOSMoPubInterstitialAdUnit = "YOUR_IOS_MOPUB_INTERSTITIAL_AD_UNIT";
        public String iOSMoPubRewardedVideoAdUnit = "YOUR_IOS_MOPUB_REWARDED_VIDEO_AD_UNIT";
    }
}
