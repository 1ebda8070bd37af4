using System.Collections.Generic;
using Prime31;
using Logger = QUADETRA.QUADETRALogger.Logger;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Local notifications through the device plugin. A notification is handed to the device at once with
	/// its delay (so one asked for on quit still fires); Unschedule cancels all that were handed over.
	/// </summary>
	public static class LocalNotificationManager
	{
		private static List<int> scheduled = new List<int>();

		public static void ScheduleNotification(string title, string text, float delayInSecs)
		{
			scheduled.Add(EtceteraAndroid.scheduleNotification((long)delayInSecs, title, text, text, string.Empty));
		}

		public static void Unschedule()
		{
			scheduled.ForEach(EtceteraAndroid.cancelNotification);
			scheduled.Clear();
		}

		// On pause the device already holds every notification asked for; this reports them.
		public static void Schedule()
		{
			Logger.d(Logger.Type.Cockpit, scheduled.Count + " local notification(s) scheduled");
		}

		// Android needs no permission for local notifications (only iOS asks).
		public static void RequestPermissions()
		{
			Logger.d(Logger.Type.Cockpit, "Local notifications need no permission on Android");
		}
	}
}
