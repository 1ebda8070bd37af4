using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.Hosting;

namespace QUADETRA.QUADETRALoom
{
	/// <summary>
	/// Background threads, and a queue of actions run on the main thread in the next frame by a hidden
	/// runner object. Only the main thread makes the runner (threads started here never do); it is made
	/// again when it was destroyed, dropping what was queued for the old one.
	/// </summary>
	public static class Loom
	{
		[ThreadStatic] static bool worker;
		static readonly List<Action> queue = new List<Action>();
		static Runner runner;

		/// <summary>
		/// True on a thread started by StartSingleThread.
		/// </summary>
		internal static bool OnWorker
		{
			get { return worker; }
		}

		public static Thread StartSingleThread(ThreadStart body)
		{
			EnsureRunner();
			// The host's frame waits for running workers, as it does for HTTP, so that what they dispatch
			// lands in the next frame however fast frames run.
			Host.BeginWork();
			Thread thread = new Thread(() =>
			{
				worker = true;
				try
				{
					body();
				}
				finally
				{
					Host.EndWork();
				}
			});
			thread.IsBackground = true;
			thread.Start();
			return thread;
		}

		public static void DispatchToMainThread(Action action)
		{
			EnsureRunner();
			lock (queue)
				queue.Add(action);
		}

		static void EnsureRunner()
		{
			if (worker || runner != null)
				return;
			if ((object)runner != null)
				lock (queue)
					queue.Clear();
			GameObject go = new GameObject("[Loom]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}

		private sealed class Runner : MonoBehaviour
		{
			// Runs what was queued before this frame, one at a time, so a throwing action leaves the rest queued.
			void Update()
			{
				int count;
				lock (queue)
					count = queue.Count;
				for (int i = 0; i < count; i++)
				{
					Action action;
					lock (queue)
					{
						if (queue.Count == 0)
							return;
						action = queue[0];
						queue.RemoveAt(0);
					}
					action();
				}
			}
		}
	}
}
