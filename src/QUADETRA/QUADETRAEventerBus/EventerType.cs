/*
 * Kinds of ad and promotion events that an IEventer reports.
 */
namespace QUADETRA.QUADETRAEventerBus
{
	public enum EventerType
	{
		BannerClicked,
		InterstitialClicked,
		InterstitialDismissed,
		InterstitialWillShow,
		NoCallForPromotion,
		RewardedVideoFinishedWithReward,
		RewardedVideoStarted
	}
}
