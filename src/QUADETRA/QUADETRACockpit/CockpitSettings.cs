using System.Collections.Generic;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Cockpit settings (Resources/CockpitSettings.json). ServerUrl is the Cockpit server every Url is built on.
	/// </summary>
	public class CockpitSettings : SettingsObject<CockpitSettings>
	{
		public bool Enabled = true;
		public List<string> ProgressTexts = new List<string> { "Loading" };
		public string FlurryAndroidAPIKey = "";
		public string ShareSRDGameID = "";
		public string GameName = "Enso";
		public string StoreUrl = "market://details?id=com.example.enso";
		public string ServerUrl = "http://127.0.0.1:8765";
		public int GameId = 1;
		public string Platform = "android";
	}
}
