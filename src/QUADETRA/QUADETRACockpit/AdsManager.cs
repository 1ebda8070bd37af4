using System;
using System.Collections.Generic;
using System.Linq;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAYosh;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Interstitials per point of promotion, the banner and rewarded videos.
	/// </summary>
	public class AdsManager : SyncObject<AdsManager>
	{
		// Initialized once both ads tables (the POPs and the providers' priorities) were read.
		protected override void AcquireData()
		{
			stepsToInitialize = 2;
			Yosh.Instance.SelectTable<POPProperties>(rows => StepFinished());
			Yosh.Instance.SelectTable<AdsProviderPriorityQueueElement>(rows => StepFinished());
		}

		// ---- showing: MoPub (banner, interstitials, rewarded videos) and CrossPromotion ----
		const string CALLS_KEY = "AdsManager.calls.";

		readonly AdsManagerSettings settings = AdsManagerSettings.Instance;
		readonly MoPubInterstitials moPub;
		readonly CrossPromotion crossPromotion;
		// calls of each POP since launch (or ever, when its ResetOnLaunch is 0)
		readonly Dictionary<POPs, int> calls = new Dictionary<POPs, int>();
		bool bannerCreated;
		bool videoRewarded;

		public AdsManager()
		{
			EventerBus.Instance.OnEventer += AdsManagerEventHandler.OnEventer;
			moPub = new MoPubInterstitials(this);
			crossPromotion = CrossPromotion.Instance;

			MoPubManager.onAdClickedEvent += Live(id => Fire(new BannerClickedEventer()));
			MoPubManager.onRewardedVideoShownEvent += Live(id => Fire(new RewardedVideoStartedEventer { started = true }));
			MoPubManager.onRewardedVideoReceivedRewardEvent += (id, label, amount) => videoRewarded = true;
			MoPubManager.onRewardedVideoClosedEvent += Live(id =>
			{
				Fire(new RewardedVideoFinishedEventer { rewardReceived = videoRewarded });
				MoPub.requestRewardedVideo(id);
			});
			if (!CockpitPrefs.AdsFree && settings.rewardedVideoAvailable)
				MoPub.requestRewardedVideo(settings.androidMoPubRewardedVideoAdUnit);
		}

		/// <summary>
		/// Shows the first provider in priority order that the POP allows and that has an interstitial, when this
		/// call of the POP is a call for promotion (its StartInterval-th call, then every Interval calls).
		/// </summary>
		public void ShowInterstitial(POPs pop)
		{
			Register(() =>
			{
				if (CockpitPrefs.AdsFree || moPub.AdIsShowing() || crossPromotion.AdIsShowing())
					return;
				POPProperties properties = Rows<POPProperties>().FirstOrDefault(p => p.POPName == pop.ToString());
				if (properties == null)
					AdsManagerEventHandler.RequestPromotionData();
				if (properties == null || !IsCallForPromotion(pop, properties))
				{
					Fire(new NoCallForPromotionEventer { pop = pop });
					return;
				}
				foreach (AdsProviderPriorityQueueElement element in Rows<AdsProviderPriorityQueueElement>().OrderBy(e => e.Priority))
				{
					IAdsProvider provider = element.Provider == "MoPub" && properties.Ads != 0 ? moPub
						: element.Provider == "CrossPromotion" && properties.CrossPromotions != 0 ? crossPromotion : null;
					if (provider != null && provider.HasInterstitial(pop))
					{
						provider.ShowInterstitial(pop);
						return;
					}
				}
				// a call for promotion with nothing to show still gets its will-show / dismissed pair
				Fire(new InterstitialWillShowEventer { pop = pop, type = InterstitialType.None, promotionIdentifier = "none" });
				Fire(new InterstitialDismissedEventer { pop = pop, type = InterstitialType.None, promotionIdentifier = "none" });
			});
		}

		bool IsCallForPromotion(POPs pop, POPProperties properties)
		{
			int callCount;
			if (!calls.TryGetValue(pop, out callCount) && properties.ResetOnLaunch == 0)
				callCount = ExtendedPlayerPrefs.GetInt(CALLS_KEY + pop);
			calls[pop] = ++callCount;
			ExtendedPlayerPrefs.SetInt(CALLS_KEY + pop, callCount);
			if (callCount < properties.StartInterval)
				return false;
			return properties.Interval > 0 ? (callCount - properties.StartInterval) % properties.Interval == 0 : callCount == properties.StartInterval;
		}

		public bool HasRewardedVideo()
		{
			return settings.rewardedVideoAvailable && !CockpitPrefs.AdsFree && MoPub.hasRewardedVideo(settings.androidMoPubRewardedVideoAdUnit);
		}

		public void ShowRewardedVideo()
		{
			if (!HasRewardedVideo())
			{
				Fire(new RewardedVideoStartedEventer { started = false });
				return;
			}
			videoRewarded = false;
			MoPub.showRewardedVideo(settings.androidMoPubRewardedVideoAdUnit);
		}

		public void ShowBanner()
		{
			if (CockpitPrefs.AdsFree || !settings.bannerAvailable)
				return;
			if (!bannerCreated)
				MoPub.createBanner(settings.androidMoPubBannerAdUnit, settings.bannerPosition);
			bannerCreated = true;
			MoPub.showBanner(settings.androidMoPubBannerAdUnit, true);
		}

		public void HideBanner()
		{
			if (bannerCreated)
				MoPub.showBanner(settings.androidMoPubBannerAdUnit, false);
		}

		static List<T> Rows<T>() where T : new()
		{
			List<T> rows = new List<T>();
			Yosh.Instance.SelectTableSync<T>(r => rows = r);
			return rows;
		}

		static void Fire(IEventer eventer)
		{
			EventerBus.Instance.FireEventer(eventer);
		}

		// The plugin's events outlive this object when the host starts the game again in the same process.
		Action<string> Live(Action<string> handler)
		{
			return id => { if (instance == this) handler(id); };
		}

		/// <summary>
		/// MoPub's interstitial as a provider; a new one is requested after each show.
		/// </summary>
		class MoPubInterstitials : IAdsProvider
		{
			const string ID = "MoPub";
			readonly string unit = AdsManagerSettings.Instance.androidMoPubInterstitialAdUnit;
			bool loaded;
			bool showing;
			POPs pop;

			public MoPubInterstitials(AdsManager ads)
			{
				MoPubManager.onInterstitialLoadedEvent += ads.Live(id => loaded = true);
				MoPubManager.onInterstitialClickedEvent += ads.Live(id => Fire(new InterstitialClickedEventer { pop = pop, type = InterstitialType.None, promotionIdentifier = ID }));
				MoPubManager.onInterstitialDismissedEvent += ads.Live(Dismissed);
				MoPubManager.onInterstitialFailedEvent += ads.Live(Dismissed);
				if (!CockpitPrefs.AdsFree)
					MoPub.requestInterstitialAd(unit);
			}

			public bool HasInterstitial(POPs pop) { return loaded; }

			public bool AdIsShowing() { return showing; }

			public void ShowInterstitial(POPs pop)
			{
				this.pop = pop;
				loaded = false;
				showing = true;
				Fire(new InterstitialWillShowEventer { pop = pop, type = InterstitialType.None, promotionIdentifier = ID, interstitialShown = true });
				MoPub.showInterstitialAd(unit);
			}

			void Dismissed(string id)
			{
				if (!showing)
					return;
				showing = false;
				Fire(new InterstitialDismissedEventer { pop = pop, type = InterstitialType.None, promotionIdentifier = ID });
				MoPub.requestInterstitialAd(unit);
			}
		}
	}
}
