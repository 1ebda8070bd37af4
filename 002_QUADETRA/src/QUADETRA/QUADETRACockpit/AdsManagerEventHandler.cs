using System;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// What the ads report to the game.
	/// </summary>
	public static class AdsManagerEventHandler
	{
		// placeholder: issue [ads] (nothing raises these yet)
		public static event Action<bool> RewardedVideoFinishedWithRewardEvent;
		public static event Action<bool> InterstitialWillShowSimpleEvent;
		public static event Action InterstitialDismissedSimpleEvent;
		public static event Action RequestPromotionDataEvent;
	}
}
