using System;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRANative
{
	/// <summary>
	/// Native alert dialogs.
	/// </summary>
	public class DialogManager : SingletonGO<DialogManager>
	{
		public void Message(string title, string message, string button, Action onClose) { } // placeholder: issue [purchases]

		// onClose gets the pressed button's index, "0" or "1".
		public void Dialog(string title, string message, string button0, string button1, Action<string> onClose) { } // placeholder: issue [purchases]
	}
}
