using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Turns ad events into promotion logs (PromotionLogger.SaveLog): a POP call that is no call for promotion,
	/// an interstitial shown (or none to show) and a click on it. A dismiss is not logged: it follows the show
	/// within the same second, and logs are keyed by their second.
	/// </summary>
	public class AdsLoggerManager : Singleton<AdsLoggerManager>
	{
		public const int USER_ACTION_NONE = 0;
		public const int USER_ACTION_CLICKED = 1;

		protected override void Init()
		{
			EventerBus.Instance.OnEventer += OnEventer;
		}

		void OnEventer(IEventer eventer)
		{
			PromotionLogger logger = PromotionLogger.Instance;
			switch (eventer.Type)
			{
				case EventerType.NoCallForPromotion:
					logger.SaveLog(((NoCallForPromotionEventer)eventer).pop, 0, InterstitialType.None.ToString(), "none", USER_ACTION_NONE);
					break;
				case EventerType.InterstitialWillShow:
					InterstitialWillShowEventer shown = (InterstitialWillShowEventer)eventer;
					logger.SaveLog(shown.pop, 1, shown.type.ToString(), shown.promotionIdentifier, USER_ACTION_NONE);
					break;
				case EventerType.InterstitialClicked:
					InterstitialClickedEventer clicked = (InterstitialClickedEventer)eventer;
					// the click belongs to the show before it, so it keeps that show's clientUnique
					logger.SaveLog(clicked.pop, 1, clicked.type.ToString(), clicked.promotionIdentifier, USER_ACTION_CLICKED, false);
					break;
			}
		}
	}
}
