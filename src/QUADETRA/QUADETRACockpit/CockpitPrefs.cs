using QUADETRA.QUADETRAExtendedPlayerPrefs;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The Cockpit's stored state, kept in the player prefs.
	/// </summary>
	public static class CockpitPrefs
	{
		public static bool AdsFree
		{
			get { return ExtendedPlayerPrefs.GetBool("cockpit_ads_free"); }
			set { ExtendedPlayerPrefs.SetBool("cockpit_ads_free", value); }
		}

		public static bool OutFromAppForActions
		{
			get { return ExtendedPlayerPrefs.GetBool("cockpit_out_for_actions"); }
			set { ExtendedPlayerPrefs.SetBool("cockpit_out_for_actions", value); }
		}

		public static int UserId
		{
			get { return ExtendedPlayerPrefs.GetInt("cockpit_user_id"); }
			set { ExtendedPlayerPrefs.SetInt("cockpit_user_id", value); }
		}

		public static bool RateUsAlreadyRatedOrDeclined
		{
			get { return ExtendedPlayerPrefs.GetBool("cockpit_rateus_done"); }
			set { ExtendedPlayerPrefs.SetBool("cockpit_rateus_done", value); }
		}

		// RateUs activations since the last time it asked.
		public static int RateUsCounter
		{
			get { return ExtendedPlayerPrefs.GetInt("cockpit_rateus_counter"); }
			set { ExtendedPlayerPrefs.SetInt("cockpit_rateus_counter", value); }
		}

		// "[Game Name]" (or "[GameName]") becomes the game's name from the Cockpit settings.
		public static string ReplaceMessageVars(string text)
		{
			string name = CockpitSettings.Instance.GameName;
			return text.Replace("[Game Name]", name).Replace("[GameName]", name);
		}

		// A long does not fit a pref, so the stamp is kept as text.
		public static long GetCrossPromotionLastUpdated(POPs pop)
		{
			long value;
			return long.TryParse(ExtendedPlayerPrefs.GetString("cp_last_updated_" + pop), out value) ? value : 0;
		}

		public static void SetCrossPromotionLastUpdated(POPs pop, long value)
		{
			ExtendedPlayerPrefs.SetString("cp_last_updated_" + pop, value.ToString());
		}

		public static int GetCrossPromotionLastLocationInQueue(POPs pop)
		{
			return ExtendedPlayerPrefs.GetInt("cp_last_location_" + pop);
		}

		public static void SetCrossPromotionLastLocationInQueue(POPs pop, int value)
		{
			ExtendedPlayerPrefs.SetInt("cp_last_location_" + pop, value);
		}
	}
}
