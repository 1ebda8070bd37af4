using System;

namespace QUADETRA.QUADETRAUtils
{
	/// <summary>
	/// SyncObject whose data depends on arguments: InstanceP(args) creates it with them; a later call returns
	/// the same object, acquiring again first when the arguments differ. ReInit acquires again with the stored
	/// arguments; OnInitialized is raised again when that ends.
	/// </summary>
	public class SyncObjectParams<T> : SyncObject<T> where T : class, new()
	{
		object[] args;

		protected static T InstanceP(params object[] args)
		{
			if (instance == null)
			{
				instance = new T();
				SyncObjectParams<T> o = (SyncObjectParams<T>)(object)instance;
				o.args = args;
				o.Init();
				o.AcquireData(args);
				o.CheckDone();
			}
			else
			{
				SyncObjectParams<T> o = (SyncObjectParams<T>)(object)instance;
				if (Same(o.args, args))
					Flush();
				else
				{
					o.args = args;
					o.ReInit();
				}
			}
			return instance;
		}

		static bool Same(object[] a, object[] b)
		{
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (!Equals(a[i], b[i]))
					return false;
			return true;
		}

		protected virtual void AcquireData(params object[] args)
		{
		}

		protected void SkipAllSteps()
		{
			stepsDone = stepsToInitialize;
			CheckDone();
		}

		public void ReInit()
		{
			initialized = false;
			stepsDone = 0;
			AcquireData(args);
			CheckDone();
		}
	}
}
