using QUADETRA.QUADETRANative;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Asks for a rating at every Properties.Interval-th activation (a game over) until the player rates or declines;
	/// a dialog closed without an answer asks again after another interval.
	/// </summary>
	public static class RateUs
	{
		public static RateUsProperties Properties = new RateUsProperties { Interval = 3 };

		public static void Activate()
		{
			if (CockpitPrefs.RateUsAlreadyRatedOrDeclined)
				return;
			int counter = CockpitPrefs.RateUsCounter + 1;
			CockpitPrefs.RateUsCounter = counter < Properties.Interval ? counter : 0;
			if (counter < Properties.Interval)
				return;

			string name = CockpitSettings.Instance.GameName;
			DialogManager.Instance.Dialog("Rate " + name, "Enjoying " + name + "? Please take a moment to rate it.", "Rate now", "No, thanks", answer =>
			{
				if (answer == null)
					return;
				CockpitPrefs.RateUsAlreadyRatedOrDeclined = true;
				if (answer == "0")
				{
					Cockpit.WillLeaveForActions();
					Application.OpenURL(CockpitSettings.Instance.StoreUrl);
				}
			});
		}
	}
}
