using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Turns ad events into promotion logs (PromotionLogger.SaveLog).
	/// </summary>
	public class AdsLoggerManager : Singleton<AdsLoggerManager>
	{
		// placeholder: issue [ads]
	}
}
