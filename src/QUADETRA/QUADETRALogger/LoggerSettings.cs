/*
 * Read from the LoggerSettings resource; without it the tag is "Quadetra".
 */
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRALogger
{
	public class LoggerSettings : SettingsObject<LoggerSettings>
	{
		public string AndroidLogTag = "Quadetra";
	}
}
