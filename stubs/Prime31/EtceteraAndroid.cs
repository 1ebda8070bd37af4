// Stand-in for Prime31's Etcetera plugin (native alert dialogs and local notifications): prints what it would show.
using System;
using StandIns;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		static string[] alertButtons;
		static int notifications;

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, null);
		}

		// The alert stays open until the host answers it (AnswerAlert).
		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			alertButtons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
			Debug.Log("ALERT: " + title + " / " + message + " [0] " + positiveButton + (negativeButton == null ? "" : " [1] " + negativeButton));
		}

		// Host entry (the user's touch on the native dialog, which the plugin reports through its manager): answers
		// the open alert with the button at index, or cancels it for an index that is no button. The event comes in
		// the next frame on the main thread. False when no alert is open.
		public static bool AnswerAlert(int index)
		{
			string[] buttons = alertButtons;
			if (buttons == null)
				return false;
			alertButtons = null;
			if (index >= 0 && index < buttons.Length)
				PluginRunner.Later(() => EtceteraAndroidManager.RaiseButtonClicked(buttons[index]));
			else
				PluginRunner.Later(EtceteraAndroidManager.RaiseCancelled);
			return true;
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
		{
			Debug.Log("NOTIFICATION scheduled in " + secondsFromNow + "s: " + title + " / " + subtitle);
			return ++notifications;
		}

		public static void cancelNotification(int notificationId)
		{
			Debug.Log("NOTIFICATION " + notificationId + " cancelled");
		}

		public static void cancelAllNotifications()
		{
			Debug.Log("NOTIFICATION all cancelled");
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action alertCancelledEvent;

		internal static void RaiseButtonClicked(string button) { alertButtonClickedEvent?.Invoke(button); }
		internal static void RaiseCancelled() { alertCancelledEvent?.Invoke(); }
	}
}
