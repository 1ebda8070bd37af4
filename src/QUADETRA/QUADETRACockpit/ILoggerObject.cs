/*
 * Contract for loggers that store log rows locally and send them later.
 */
namespace QUADETRA.QUADETRACockpit
{
	public interface ILoggerObject
	{
		void SaveLog<DBLogObject>(DBLogObject dbLogObject);
		void PublishLogs();
	}
}
