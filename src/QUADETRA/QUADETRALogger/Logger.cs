namespace QUADETRA.QUADETRALogger
{
	/// <summary>
	/// Category-tagged log lines, written by the editor logger (Debug.Log / LogError).
	/// </summary>
	public static class Logger
	{
		public enum Type
		{
			Cockpit
		}

		static readonly ILogger logger = new EditorLogger();

		public static void d(Type type, string msg)
		{
			logger.d("[" + type + "] " + msg);
		}

		public static void e(Type type, string msg)
		{
			logger.e("[" + type + "] " + msg);
		}

		public static void e(string msg)
		{
			logger.e(msg);
		}
	}
}
