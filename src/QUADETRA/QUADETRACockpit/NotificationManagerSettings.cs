/*
 * Loaded from the NotificationManagerSettings JSON resource; without that resource the flag is
 * false.
 */
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	public class NotificationManagerSettings : SettingsObject<NotificationManagerSettings>
	{
		public bool requestNotificationPermissionOnLaunchForIOS;
	}
}
