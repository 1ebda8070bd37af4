using System.Collections.Generic;
using Facebook.Unity;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Facebook's app events and posts. The Cockpit makes it at start, which starts the SDK; it lives across scenes.
	/// </summary>
	public class FacebookManager : SingletonGO<FacebookManager>
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			FB.Init(null);
		}

		public static void LogAppEvent(string name, Dictionary<string, object> parameters = null)
		{
			FB.LogAppEvent(name, null, parameters);
		}

		public static void Post(string message)
		{
			FB.ShareLink(contentDescription: message);
		}
	}
}
