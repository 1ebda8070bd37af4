using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRAUtils;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Session timing. A session starts when Instance is first read and ends at each pause, where its end
	/// time, length and the total time played are stored; a resume continues it. Times are Unix seconds,
	/// lengths are seconds of play (the app's own clock).
	/// </summary>
	public class Session
	{
		static Session instance;

		public static Session Instance
		{
			get { return instance ?? (instance = new Session()); }
		}

		public long CurrentSessionStartTime { get; private set; }
		public long LastSessionStartTime { get; private set; }
		public long LastSessionEndTime { get; private set; }
		public long LastSessionTime { get; private set; }
		public long LastPauseTime { get; private set; }
		public long LastResumeTime { get; private set; }
		public long SecondsBetweenLastSessions { get; private set; }
		public int TotalSessionsPlayed { get; private set; }

		// seconds played before the last resume, and the clock at that resume
		float played, resumedAt;
		bool paused;
		long totalBefore;

		public long CurrentSessionTime
		{
			get { return (long)(played + (paused ? 0 : Time.realtimeSinceStartup - resumedAt)); }
		}

		public long TotalTimePlayed
		{
			get { return totalBefore + CurrentSessionTime; }
		}

		Session()
		{
			LastSessionStartTime = Get("session_start");
			LastSessionEndTime = Get("session_end");
			LastSessionTime = Get("session_time");
			totalBefore = Get("session_total");
			CurrentSessionStartTime = Utils.CurrentTimestamp;
			if (LastSessionEndTime > 0)
				SecondsBetweenLastSessions = CurrentSessionStartTime - LastSessionEndTime;
			TotalSessionsPlayed = ExtendedPlayerPrefs.GetInt("session_count") + 1;
			ExtendedPlayerPrefs.SetInt("session_count", TotalSessionsPlayed);
			resumedAt = Time.realtimeSinceStartup;
		}

		public void Pause()
		{
			if (paused)
				return;
			played = CurrentSessionTime;
			paused = true;
			LastPauseTime = Utils.CurrentTimestamp;
			Set("session_start", CurrentSessionStartTime);
			Set("session_end", LastPauseTime);
			Set("session_time", CurrentSessionTime);
			Set("session_total", TotalTimePlayed);
		}

		public void Resume()
		{
			if (!paused)
				return;
			paused = false;
			resumedAt = Time.realtimeSinceStartup;
			LastResumeTime = Utils.CurrentTimestamp;
		}

		static long Get(string key)
		{
			long value;
			return long.TryParse(ExtendedPlayerPrefs.GetString(key), out value) ? value : 0;
		}

		static void Set(string key, long value)
		{
			ExtendedPlayerPrefs.SetString(key, value.ToString());
		}
	}
}
