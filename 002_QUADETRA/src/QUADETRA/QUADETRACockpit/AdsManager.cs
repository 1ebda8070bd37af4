using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Interstitials per point of promotion, the banner and rewarded videos.
	/// </summary>
	public class AdsManager : SyncObject<AdsManager>
	{
		protected override void AcquireData() { } // placeholder: issue [cockpit]

		public void ShowInterstitial(POPs pop) { } // placeholder: issue [ads]
		public bool HasRewardedVideo() { return false; } // placeholder: issue [ads]
		public void ShowRewardedVideo() { } // placeholder: issue [ads]
		public void ShowBanner() { } // placeholder: issue [ads]
		public void HideBanner() { } // placeholder: issue [ads]
	}
}
