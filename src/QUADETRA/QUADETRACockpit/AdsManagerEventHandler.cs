/*
 * Forwards three kinds of ads eventer from the bus to static events, each carrying the one field
 * its eventer holds, and ignores every other type. RequestPromotionData lets AdsManager ask for
 * promotion data when a POP has no properties row.
 */
using System;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// What the ads report to the game: the ads' eventers from EventerBus as simple events.
	/// </summary>
	public static class AdsManagerEventHandler
	{
		public static event Action<bool> RewardedVideoFinishedWithRewardEvent;
		public static event Action<bool> InterstitialWillShowSimpleEvent;
		public static event Action InterstitialDismissedSimpleEvent;
		public static event Action RequestPromotionDataEvent;

		/// <summary>
		/// Subscribed to EventerBus by AdsManager.
		/// </summary>
		internal static void OnEventer(IEventer eventer)
		{
			// Each cast relies on the eventer's Type matching its class. An event with no
			// subscribers is null, so it is checked before it is raised.
			switch (eventer.Type)
			{
				case EventerType.InterstitialWillShow:
					if (InterstitialWillShowSimpleEvent != null)
						InterstitialWillShowSimpleEvent(((InterstitialWillShowEventer)eventer).interstitialShown);
					break;
				case EventerType.InterstitialDismissed:
					if (InterstitialDismissedSimpleEvent != null)
						InterstitialDismissedSimpleEvent();
					break;
				case EventerType.RewardedVideoFinishedWithReward:
					if (RewardedVideoFinishedWithRewardEvent != null)
						RewardedVideoFinishedWithRewardEvent(((RewardedVideoFinishedEventer)eventer).rewardReceived);
					break;
			}
		}

		internal static void RequestPromotionData()
		{
			if (RequestPromotionDataEvent != null)
				RequestPromotionDataEvent();
		}
	}
}
