using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	public class Device : SyncObject<Device>
	{
		public string DeviceIdentifier { get { return string.Empty; } } // placeholder: issue [cockpit]
		public string DeviceModel { get { return string.Empty; } } // placeholder: issue [cockpit]
		public string SystemVersion { get { return string.Empty; } } // placeholder: issue [cockpit]
		public string Language { get { return string.Empty; } } // placeholder: issue [cockpit]
		public string Location { get { return string.Empty; } } // placeholder: issue [cockpit]
		public string GameVersion { get { return string.Empty; } } // placeholder: issue [cockpit]
		public bool DeviceJailbroken { get { return false; } } // placeholder: issue [cockpit]

		protected override void AcquireData() { } // placeholder: issue [cockpit]

		public override string ToString()
		{
			return string.Format("[Device: DeviceIdentifier={0}, DeviceModel={1}, SystemVersion={2}, Language={3}, Location={4}, GameVersion={5}, DeviceJailbroken={6}]",
				DeviceIdentifier, DeviceModel, SystemVersion, Language, Location, GameVersion, DeviceJailbroken);
		}
	}
}
