using Newtonsoft.Json.Linq;

namespace QUADETRA.QUADETRACockpit
{
	// The pop and priority setup of AdsUpdater: two of its three steps.
	public partial class AdsUpdater
	{
		private void InitPopProperties(JArray promotionsData)
		{
			StepFinished(); // placeholder: issue [cockpit]
		}

		private void InitAdsProviderPriorityQueue(JArray promotionsData)
		{
			StepFinished(); // placeholder: issue [cockpit]
		}
	}
}
