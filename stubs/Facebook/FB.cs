// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB), the members FacebookManager calls: nothing leaves
// the machine; it prints the app events it would log and the posts it would share.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIns;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		// Ready in a later frame, as the SDK answers from the native side.
		public static void Init(Action onInitComplete)
		{
			IsInitialized = false;
			PluginRunner.Later(() =>
			{
				IsInitialized = true;
				Debug.Log("FACEBOOK: initialized");
				onInitComplete?.Invoke();
			});
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Say("app event \"" + logEvent + "\"" + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "")
		{
			Say("post \"" + contentDescription + "\"" + (contentURL == null ? "" : " " + contentURL));
		}

		// Before Init has answered, the SDK refuses the call.
		static void Say(string what)
		{
			Debug.Log(IsInitialized ? "FACEBOOK: " + what : "FACEBOOK: not initialized, dropped " + what);
		}
	}
}
