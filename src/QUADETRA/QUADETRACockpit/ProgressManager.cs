using System;
using System.Collections.Generic;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRALoom;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The Cockpit's loading bar: each reached step moves it numOfSteps-th of the way to 100 (held below 100
	/// until FinishedLoading), and between steps it creeps toward the next one over duration/numOfSteps ms,
	/// so it moves while a request is waited for. Paused, it neither creeps nor reports. OnProgress reports
	/// (percent, the text of the step).
	/// </summary>
	public class ProgressManager
	{
		public static event Action<int, string> OnProgress;

		readonly int numOfSteps;
		readonly List<string> texts;
		readonly float secondsPerStep;
		int reached;
		float creep;
		bool paused, running;

		public ProgressManager(int numOfSteps, List<string> texts, long duration)
		{
			this.numOfSteps = numOfSteps;
			this.texts = texts;
			secondsPerStep = duration / 1000f / numOfSteps;
		}

		public void Start()
		{
			running = true;
			Report();
			Loom.DispatchToMainThread(Tick);
		}

		public void StepReached()
		{
			if (reached < numOfSteps - 1)
				reached++;
			creep = 0;
			Report(true);
		}

		public void Pause()
		{
			paused = true;
		}

		public void Continue()
		{
			paused = false;
			Report();
		}

		public void FinishedLoading()
		{
			running = false;
			reached = numOfSteps;
			creep = 0;
			Report(true);
		}

		// Runs once a frame while loading.
		void Tick()
		{
			if (!running)
				return;
			if (!paused && creep < 1)
			{
				creep = Mathf.Min(1, creep + Time.unscaledDeltaTime / secondsPerStep);
				Report();
			}
			Loom.DispatchToMainThread(Tick);
		}

		// A reached step is also logged.
		void Report(bool step = false)
		{
			if (paused || OnProgress == null)
				return;
			int percent = reached == numOfSteps ? 100 : (int)((reached + creep * 0.99f) * 100 / numOfSteps);
			string text = texts.Count == 0 ? string.Empty : texts[Math.Min(reached, texts.Count - 1)];
			if (step)
				Logger.d(Logger.Type.Cockpit, "Loading " + percent + "% " + text);
			OnProgress(percent, text);
		}
	}
}
