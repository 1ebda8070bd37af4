// Stand-in for the hidden manager objects that native plugins (billing, ads, alerts, HTTP) keep in a Unity scene:
// one DontDestroyOnLoad object whose Update delivers the plugins' answers on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
	internal sealed class PluginRunner : MonoBehaviour
	{
		static PluginRunner runner;
		static int generation;
		static readonly List<(int generation, int after, Action action)> queue = new List<(int, int, Action)>();

		// Answers posted from other threads while no runner lives get one at the next frame (made on the main thread).
		static PluginRunner()
		{
			UnityEngine.Hosting.Host.OnFrame += () =>
			{
				lock (queue)
					if (queue.Count == 0)
						return;
				Ensure();
			};
		}

		// Main thread: makes the runner if it is not there (again after the host destroyed every object, which
		// drops what was queued for the run before) and returns the current run.
		internal static int Ensure()
		{
			if (runner == null)
			{
				generation = Current;
				GameObject go = new GameObject("[Plugins]");
				go.hideFlags = HideFlags.HideInHierarchy;
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<PluginRunner>();
			}
			return generation;
		}

		// Any thread: the run that answers posted now belong to (the next one once the runner was destroyed).
		internal static int Current
		{
			get { return (object)runner != null && runner == null ? generation + 1 : generation; }
		}

		// Main thread: runs action in a later frame.
		internal static void Later(Action action)
		{
			int g = Ensure();
			lock (queue)
				queue.Add((g, Time.frameCount, action));
		}

		// Any thread: runs action on the main thread in the next frame, unless its run is over.
		internal static void Post(int generation, Action action)
		{
			lock (queue)
				queue.Add((generation, -1, action));
		}

		private void Update()
		{
			List<Action> due = new List<Action>();
			int now = Time.frameCount;
			lock (queue)
			{
				queue.RemoveAll(q => q.generation != generation);
				foreach (var q in queue)
					if (q.after < now)
						due.Add(q.action);
				queue.RemoveAll(q => q.after < now);
			}
			foreach (Action a in due)
				UnityEngine.Hosting.Engine.Guard(a);
		}
	}
}
