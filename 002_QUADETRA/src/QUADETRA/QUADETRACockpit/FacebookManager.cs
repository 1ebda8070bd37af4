using System.Collections.Generic;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	public class FacebookManager : SingletonGO<FacebookManager>
	{
		public static void LogAppEvent(string name, Dictionary<string, object> parameters = null) { } // placeholder: issue [social]
		public static void Post(string message) { } // placeholder: issue [social]
	}
}
