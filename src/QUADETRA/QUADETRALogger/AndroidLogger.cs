/*
 * Sends log messages to the Android system log through the Java android.util.Log class, with one
 * method for each of its verbose, debug, info, warning and error levels, all under one tag.
 */
using QUADETRA.QUADETRAUtils;
using UnityEngine;

namespace QUADETRA.QUADETRALogger
{
	class AndroidLogger : ILogger
	{
		/// <summary>
		/// The tag is read once, when the logger is constructed, from the LoggerSettings instance,
		/// so a later change to that setting does not reach an existing logger.
		/// </summary>
		private string UnityAndroidTag = SettingsObject<LoggerSettings>.Instance.AndroidLogTag;

		public void v(object msg)
		{
			// Each call opens a new Java class handle and disposes it when the using block ends.
			using (AndroidJavaClass jc = new AndroidJavaClass("android.util.Log"))
			{
				jc.CallStatic<int>("v", new object[] { UnityAndroidTag, System.Convert.ToString(msg) });
			}
		}

		public void d(object msg)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("android.util.Log"))
			{
				jc.CallStatic<int>("d", new object[] { UnityAndroidTag, System.Convert.ToString(msg) });
			}
		}

		public void i(object msg)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("android.util.Log"))
			{
				jc.CallStatic<int>("i", new object[] { UnityAndroidTag, System.Convert.ToString(msg) });
			}
		}

		public void w(object msg)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("android.util.Log"))
			{
				jc.CallStatic<int>("w", new object[] { UnityAndroidTag, System.Convert.ToString(msg) });
			}
		}

		public void e(object msg)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("android.util.Log"))
			{
				jc.CallStatic<int>("e", new object[] { UnityAndroidTag, System.Convert.ToString(msg) });
			}
		}
	}
}
