namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The Cockpit's stored state.
	/// </summary>
	public static class CockpitPrefs
	{
		public static bool AdsFree { get; set; } // placeholder: issue [cockpit] (kept in memory only)
		public static bool OutFromAppForActions { get; set; } // placeholder: issue [cockpit] (kept in memory only)
		public static int UserId { get; set; } // placeholder: issue [cockpit] (kept in memory only)

		public static bool RateUsAlreadyRatedOrDeclined { get { return false; } } // placeholder: issue [social]
		public static int RateUsCounter { get { return 0; } } // placeholder: issue [social]

		public static string ReplaceMessageVars(string text) { return text; } // placeholder: issue [social]

		public static long GetCrossPromotionLastUpdated(POPs pop) { return 0; } // placeholder: issue [cockpit]
		public static void SetCrossPromotionLastUpdated(POPs pop, long value) { } // placeholder: issue [cockpit]
		public static int GetCrossPromotionLastLocationInQueue(POPs pop) { return 0; } // placeholder: issue [cockpit]
		public static void SetCrossPromotionLastLocationInQueue(POPs pop, int value) { } // placeholder: issue [cockpit]
	}
}
