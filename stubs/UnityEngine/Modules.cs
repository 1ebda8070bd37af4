// Stand-in for Unity's smaller namespaces: UnityEngine.UI (Text, Image), UnityEngine.Events (UnityEvent),
// UnityEngine.SceneManagement (SceneManager), UnityEngine.SocialPlatforms (the local player platform) and
// UnityEngine.SocialPlatforms.GameCenter.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(0.196f, 0.196f, 0.196f, 1);
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class Image : MonoBehaviour
	{
		Sprite over;
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return over ?? sprite; } set { over = value; } }
		public Color color { get; set; } = Color.white;
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
		internal UnityEvent Copy() { var e = new UnityEvent(); e.calls.AddRange(calls); return e; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// LoadScene in Unity takes effect in the next frame, not during the call; this stub switches
	/// scenes inside the call, so code that runs after LoadScene in the same method already sees
	/// the new scene here.
	/// </summary>
	public class SceneManager
	{
		// Destroys the scene's objects (not DontDestroyOnLoad ones) at once, then runs the host's builder.
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }

	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
	}

	// Unity's default platform: a local player who signs in on the next frame; scores and progress are kept, and each
	// achievement report is printed.
	public class Local : ISocialPlatform
	{
		readonly Impl.LocalUser user = new Impl.LocalUser();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public virtual ILocalUser localUser => user;
		public virtual void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
			callback?.Invoke(true);
		}
		public virtual void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			this.progress[achievementID] = progress;
			Console.WriteLine("ACHIEVEMENT " + achievementID + ": " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%");
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName => "Local Player";
		public void Authenticate(Action<bool> callback)
		{
			Engine.later.Add(() => { authenticated = true; callback?.Invoke(true); });
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : Local
	{
		/// <summary>
		/// Unity's Game Center version resets achievements on the player's Game Center account;
		/// this stub only clears the progress kept by the active platform, when that platform is a
		/// Local.
		/// </summary>
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Console.WriteLine("GameCenter: reset all achievements");
			if (Social.Active is Local l) l.progress.Clear();
			callback?.Invoke(true);
		}
	}
}
