namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Stores a UserLoginLog row at each login and sends the stored rows.
	/// </summary>
	public class UserLoginLogger : LoggerObject<UserLoginLogger>
	{
		public void SaveLog() { } // placeholder: issue [cockpit]

		public override void SaveLog<DBLogObject>(DBLogObject dbLogObject) { } // placeholder: issue [cockpit]

		public override void PublishLogs() { } // placeholder: issue [cockpit]
	}
}
