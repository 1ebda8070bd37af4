/*
 * Sink that Logger writes its prefixed lines to; EditorLogger implements it.
 */
namespace QUADETRA.QUADETRALogger
{
	public interface ILogger
	{
		void v(object msg);
		void d(object msg);
		void i(object msg);
		void w(object msg);
		void e(object msg);
	}
}
