namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// A source of interstitials that AdsManager can pick (CrossPromotion is one).
	/// </summary>
	public interface IAdsProvider
	{
		void ShowInterstitial(POPs pop);
		bool HasInterstitial(POPs pop);
		bool AdIsShowing();
	}
}
