using System;
using Prime31;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRANative
{
	/// <summary>
	/// Native alert dialogs. One is open at a time; a new one replaces the open one.
	/// </summary>
	public class DialogManager : SingletonGO<DialogManager>
	{
		string[] buttons;
		Action<string> onAnswer;

		// The native dialog outlives a scene change, so its answer must still find this object.
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		void OnEnable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent += ButtonClicked;
			EtceteraAndroidManager.alertCancelledEvent += Cancelled;
		}

		void OnDisable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= ButtonClicked;
			EtceteraAndroidManager.alertCancelledEvent -= Cancelled;
		}

		// onClose runs when the dialog closes, by its button or cancelled.
		public void Message(string title, string message, string button, Action onClose)
		{
			Show(title, message, new[] { button }, result => { if (onClose != null) onClose(); });
		}

		// onClose gets the pressed button's index, "0" or "1" (null when cancelled).
		public void Dialog(string title, string message, string button0, string button1, Action<string> onClose)
		{
			Show(title, message, new[] { button0, button1 }, onClose);
		}

		void Show(string title, string message, string[] buttons, Action<string> onAnswer)
		{
			this.buttons = buttons;
			this.onAnswer = onAnswer;
			EtceteraAndroid.showAlert(title, message, buttons[0], buttons.Length > 1 ? buttons[1] : null);
		}

		void ButtonClicked(string button)
		{
			Close(buttons == null ? null : Array.IndexOf(buttons, button).ToString());
		}

		void Cancelled()
		{
			Close(null);
		}

		void Close(string result)
		{
			Action<string> answer = onAnswer;
			buttons = null;
			onAnswer = null;
			if (answer != null)
				answer(result);
		}
	}
}
