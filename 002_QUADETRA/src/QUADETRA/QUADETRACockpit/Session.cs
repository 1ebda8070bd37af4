namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Session timing: times and totals of the current and the last sessions.
	/// </summary>
	public class Session
	{
		public static Session Instance { get; } = new Session();

		public long CurrentSessionStartTime { get; private set; }
		public long CurrentSessionTime { get; private set; }
		public long LastSessionStartTime { get; private set; }
		public long LastSessionEndTime { get; private set; }
		public long LastSessionTime { get; private set; }
		public long LastPauseTime { get; private set; }
		public long LastResumeTime { get; private set; }
		public long SecondsBetweenLastSessions { get; private set; }
		public long TotalTimePlayed { get; private set; }
		public int TotalSessionsPlayed { get; private set; }

		public void Pause() { } // placeholder: issue [cockpit]
		public void Resume() { } // placeholder: issue [cockpit]
	}
}
