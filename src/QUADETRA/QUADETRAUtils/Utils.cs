using System;
using System.Collections;
using UnityEngine;

namespace QUADETRA.QUADETRAUtils
{
	public static class Utils
	{
		public static bool IsOnline
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// The game is played upright.
		/// </summary>
		public static string ScreenOrientation
		{
			get { return "vertical"; }
		}

		/// <summary>
		/// Unix time in seconds.
		/// </summary>
		public static long CurrentTimestamp
		{
			get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds; }
		}

		/// <summary>
		/// Waits the given seconds of unscaled time (still runs while timeScale is 0).
		/// </summary>
		public static IEnumerator WaitForRealSeconds(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
				yield return null;
		}
	}
}
