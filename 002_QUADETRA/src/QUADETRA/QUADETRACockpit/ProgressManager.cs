using System;
using System.Collections.Generic;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The Cockpit's loading bar: each step moves it toward 100 and OnProgress reports (percent, text).
	/// </summary>
	public class ProgressManager
	{
		public static event Action<int, string> OnProgress;

		public ProgressManager(int numOfSteps, List<string> texts, long duration) { } // placeholder: issue [cockpit]

		public void Start() { } // placeholder: issue [cockpit]
		public void StepReached() { } // placeholder: issue [cockpit]
		public void Pause() { } // placeholder: issue [cockpit]
		public void Continue() { } // placeholder: issue [cockpit]

		public void FinishedLoading()
		{
			if (OnProgress != null) OnProgress(100, string.Empty); // placeholder: issue [cockpit]
		}
	}
}
