using UnityEngine;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Handles cockpit's activities from a Unity context
	/// </summary>
	public class CockpitController : SingletonGO<CockpitController>
	{
		private const int TIMEOUT = 30;

		public Cockpit cockpit; // the cockpit controlled by our cockpit controller
		// Use this for initialization
		void Awake ()
		{
			// The controller persists across scene loads so focus events keep reaching the
			// cockpit.
			DontDestroyOnLoad(this);
		}

		void Start()
		{
			// Subscribed before the null check so the timeout can be cancelled once init
			// completes.
			Cockpit.OnInitialized += CockpitOnInitialized;

			// cockpit is inbound only (in case of disabled cockpit for example)
			if (cockpit == null)
				return;

			// wait for cockpit's initialization
			Invoke ("FinishOnTimeout", TIMEOUT);
		}

		private void CockpitOnInitialized()
		{
			// Cancelling here means the 30-second timeout never forces a second finish after
			// normal completion.
			CancelInvoke ("FinishOnTimeout");
		}

		void FinishOnTimeout()
		{
			cockpit.FinishOnTimeout ();
		}

		void OnApplicationFocus(bool focus)
		{
			// cockpit is inbound only
			if (cockpit == null)
				return;

			// Losing focus pauses the cockpit and regaining focus resumes it.
			if (!focus)
			{
				cockpit.Pause ();
			} else
			{
				cockpit.Resume ();
			}
		}

	}
}
