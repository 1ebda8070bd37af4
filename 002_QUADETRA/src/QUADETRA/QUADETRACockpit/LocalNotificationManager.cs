namespace QUADETRA.QUADETRACockpit
{
	public static class LocalNotificationManager
	{
		public static void Schedule() { } // placeholder: issue [lives]
		public static void Unschedule() { } // placeholder: issue [lives]
		public static void RequestPermissions() { } // placeholder: issue [lives]
		public static void ScheduleNotification(string title, string text, float delayInSecs) { } // placeholder: issue [lives]
	}
}
