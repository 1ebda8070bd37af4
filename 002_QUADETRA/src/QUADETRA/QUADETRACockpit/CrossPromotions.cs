using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Turns the server's promotions into the cross-promotion tables and cached creatives that
	/// CrossPromotion reads.
	/// </summary>
	public class CrossPromotions : SyncObjectParams<CrossPromotions>
	{
		public static CrossPromotions Instance(JArray promotionsData)
		{
			return InstanceP(promotionsData);
		}

		protected override void AcquireData(params object[] args) { } // placeholder: issue [cockpit]
	}
}
