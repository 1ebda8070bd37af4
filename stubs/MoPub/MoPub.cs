// Stand-in for the MoPub ads plugin (global namespace, as in the plugin): it always has an ad. A request loads in
// a later frame; showing raises shown, then dismissed (a rewarded video: reward and closed) a frame later.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

public static class MoPub
{
	// loaded ads ("i" or "v" + ad unit) with the run they were loaded in
	static readonly Dictionary<string, int> loaded = new Dictionary<string, int>();

	static bool Take(string key)
	{
		int run;
		bool ok = loaded.TryGetValue(key, out run) && run == PluginRunner.Ensure();
		loaded.Remove(key);
		return ok;
	}

	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		Debug.Log("AD: banner created at " + position);
		// The loaded height is always 50 here, whatever the position, while the plugin reports the
		// height of the banner it actually received.
		PluginRunner.Later(() => MoPubManager.RaiseAdLoaded(50f));
	}

	public static void initializeBanner(string adUnitId, MoPubAdPosition position)
	{
		createBanner(adUnitId, position);
	}

	public static void showBanner(string adUnitId, bool shouldShow)
	{
		Debug.Log(shouldShow ? "AD: banner shown" : "AD: banner hidden");
	}

	public static void destroyBanner(string adUnitId)
	{
		Debug.Log("AD: banner destroyed");
	}

	public static void requestInterstitialAd(string adUnitId)
	{
		PluginRunner.Later(() =>
		{
			loaded["i" + adUnitId] = PluginRunner.Ensure();
			MoPubManager.RaiseInterstitialLoaded(adUnitId);
		});
	}

	public static void showInterstitialAd(string adUnitId)
	{
		if (!Take("i" + adUnitId))
		{
			Debug.Log("AD: no interstitial loaded");
			PluginRunner.Later(() => MoPubManager.RaiseInterstitialFailed(adUnitId));
			return;
		}
		Debug.Log("AD: interstitial shown");
		PluginRunner.Later(() =>
		{
			MoPubManager.RaiseInterstitialShown(adUnitId);
			PluginRunner.Later(() =>
			{
				Debug.Log("AD: interstitial dismissed");
				MoPubManager.RaiseInterstitialDismissed(adUnitId);
			});
		});
	}

	public static void requestRewardedVideo(string adUnitId)
	{
		PluginRunner.Later(() =>
		{
			loaded["v" + adUnitId] = PluginRunner.Ensure();
			MoPubManager.RaiseRewardedVideoLoaded(adUnitId);
		});
	}

	public static bool hasRewardedVideo(string adUnitId)
	{
		int run;
		return loaded.TryGetValue("v" + adUnitId, out run) && run == PluginRunner.Current;
	}

	public static void showRewardedVideo(string adUnitId)
	{
		if (!Take("v" + adUnitId))
		{
			Debug.Log("AD: no rewarded video loaded");
			return;
		}
		Debug.Log("AD: rewarded video shown");
		PluginRunner.Later(() =>
		{
			MoPubManager.RaiseRewardedVideoShown(adUnitId);
			PluginRunner.Later(() =>
			{
				Debug.Log("AD: rewarded video finished, reward given");
				// Every rewarded video here pays the same label and an amount of 1, while the
				// plugin passes the reward set up for the ad unit.
				MoPubManager.RaiseRewardedVideoReceivedReward(adUnitId, "reward", 1f);
				MoPubManager.RaiseRewardedVideoClosed(adUnitId);
			});
		});
	}
}

public static class MoPubManager
{
	public static event Action<string> onInterstitialLoadedEvent;
	public static event Action<string> onInterstitialFailedEvent;
	public static event Action<string> onInterstitialShownEvent;
	public static event Action<string> onInterstitialDismissedEvent;
	/// <summary>
	/// This event and onAdClickedEvent are never raised here, since no ad can be tapped; the plugin
	/// raises them when the user taps an ad.
	/// </summary>
	public static event Action<string> onInterstitialClickedEvent;
	public static event Action<float> onAdLoadedEvent;
	public static event Action<string> onAdClickedEvent;
	public static event Action<string> onRewardedVideoLoadedEvent;
	public static event Action<string> onRewardedVideoShownEvent;
	public static event Action<string, string, float> onRewardedVideoReceivedRewardEvent;
	public static event Action<string> onRewardedVideoClosedEvent;

	internal static void RaiseAdLoaded(float height) { onAdLoadedEvent?.Invoke(height); }
	internal static void RaiseInterstitialLoaded(string id) { onInterstitialLoadedEvent?.Invoke(id); }
	internal static void RaiseInterstitialFailed(string id) { onInterstitialFailedEvent?.Invoke(id); }
	internal static void RaiseInterstitialShown(string id) { onInterstitialShownEvent?.Invoke(id); }
	internal static void RaiseInterstitialDismissed(string id) { onInterstitialDismissedEvent?.Invoke(id); }
	internal static void RaiseRewardedVideoLoaded(string id) { onRewardedVideoLoadedEvent?.Invoke(id); }
	internal static void RaiseRewardedVideoShown(string id) { onRewardedVideoShownEvent?.Invoke(id); }
	internal static void RaiseRewardedVideoReceivedReward(string id, string label, float amount) { onRewardedVideoReceivedRewardEvent?.Invoke(id, label, amount); }
	internal static void RaiseRewardedVideoClosed(string id) { onRewardedVideoClosedEvent?.Invoke(id); }
}
