/*
 * Fills every device field in one AcquireData pass, which the SyncObject base runs when Instance
 * is first read. No steps are set, so the object counts as initialized right after that pass.
 * ToString gives one bracketed line with all seven values for logs.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using QUADETRA.QUADETRAUtils;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// What the Cockpit server is told about this device; read at once.
	/// </summary>
	public class Device : SyncObject<Device>
	{
		public string DeviceIdentifier { get; private set; }
		public string DeviceModel { get; private set; }
		public string SystemVersion { get; private set; }
		public string Language { get; private set; }
		public string Location { get; private set; }
		public string GameVersion { get; private set; }
		public bool DeviceJailbroken { get; private set; }

		protected override void AcquireData()
		{
			DeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
			DeviceModel = RuntimeInformation.RuntimeIdentifier;
			SystemVersion = RuntimeInformation.OSDescription;
			// Uses the UI culture's two-letter ISO code, for example "en" for an English UI.
			Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			// Uses the region's two-letter ISO code, for example "US", which may differ from the
			// language.
			Location = RegionInfo.CurrentRegion.TwoLetterISORegionName;
			GameVersion = CockpitVersion.Build + CockpitVersion.Patch;
			DeviceJailbroken = false;
		}

		public override string ToString()
		{
			return string.Format("[Device: DeviceIdentifier={0}, DeviceModel={1}, SystemVersion={2}, Language={3}, Location={4}, GameVersion={5}, DeviceJailbroken={6}]",
				DeviceIdentifier, DeviceModel, SystemVersion, Language, Location, GameVersion, DeviceJailbroken);
		}
	}
}
