using System;
using System.Collections.Generic;
using QUADETRA.QUADETRALoom;

namespace QUADETRA.QUADETRAUtils
{
	/// <summary>
	/// One shared object per T whose data arrives in steps. Instance creates it (Init, then AcquireData);
	/// once stepsToInitialize StepFinished calls came (or none were set) it is initialized: queued Register
	/// actions run, then OnInitialized is raised. A handler added later is called once Instance is read again.
	/// </summary>
	public class SyncObject<T> where T : class, new()
	{
		static readonly object sync = new object();
		protected static T instance;
		static readonly List<Action> handlers = new List<Action>();
		// handlers not yet called since they were added or since the last raise
		static readonly List<Action> pending = new List<Action>();

		protected int stepsToInitialize;
		private protected int stepsDone;
		private protected bool initialized;
		readonly List<Action> registered = new List<Action>();

		public static event Action OnInitialized
		{
			add { lock (sync) { handlers.Add(value); pending.Add(value); } }
			remove { lock (sync) { handlers.Remove(value); pending.Remove(value); } }
		}

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
					SyncObject<T> o = (SyncObject<T>)(object)instance;
					o.Init();
					o.AcquireData();
					o.CheckDone();
				}
				else
				{
					Flush();
				}
				return instance;
			}
		}

		protected virtual void Init()
		{
		}

		protected virtual void AcquireData()
		{
		}

		protected void StepFinished()
		{
			lock (sync)
				stepsDone++;
			CheckDone();
		}

		/// <summary>
		/// Runs action now when initialized, else once initialization ends.
		/// </summary>
		public void Register(Action action)
		{
			lock (sync)
			{
				if (!initialized)
				{
					registered.Add(action);
					return;
				}
			}
			action();
		}

		private protected void CheckDone()
		{
			lock (sync)
				if (initialized || stepsDone < stepsToInitialize)
					return;
			// completion touches Unity objects through the handlers, so it happens on the main thread
			if (Loom.OnWorker)
				Loom.DispatchToMainThread(Complete);
			else
				Complete();
		}

		void Complete()
		{
			List<Action> queued;
			lock (sync)
			{
				if (initialized || stepsDone < stepsToInitialize)
					return;
				initialized = true;
				queued = new List<Action>(registered);
				registered.Clear();
				pending.Clear();
				pending.AddRange(handlers);
			}
			foreach (Action a in queued)
				a();
			Flush();
		}

		// Calls, one by one, the handlers that have not been called since the last raise.
		private protected static void Flush()
		{
			if (Loom.OnWorker)
				return;
			while (true)
			{
				Action h;
				lock (sync)
				{
					SyncObject<T> o = (SyncObject<T>)(object)instance;
					if (o == null || !o.initialized || pending.Count == 0)
						return;
					h = pending[0];
					pending.RemoveAt(0);
				}
				h();
			}
		}
	}
}
