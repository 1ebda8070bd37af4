// Stand-in for Prime31's Flurry analytics plugin: prints what it would send.
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("Flurry: session started (key " + apiKey + ")");
		}

		public static void logEvent(string eventName)
		{
			Debug.Log("Flurry: " + eventName);
		}
	}
}
