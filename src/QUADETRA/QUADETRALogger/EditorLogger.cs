/*
 * Routes the five log levels to the Unity console: verbose, debug and info go to Debug.Log, and
 * warnings and errors go to their own calls.
 */
using UnityEngine;

namespace QUADETRA.QUADETRALogger
{
	public class EditorLogger : ILogger
	{
		public void v(object msg)
        {
			Debug.Log(msg);
        }

		public void d(object msg)
		{
			Debug.Log(msg);
		}

		public void i(object msg)
		{
			Debug.Log(msg);
		}

		public void w(object msg)
		{
			Debug.LogWarning(msg);
		}

		public void e(object msg)
		{
			Debug.LogError(msg);
		}
	}
}
