using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRALoom;

namespace QUADETRA.QUADETRACockpit
{
	// The pop and priority setup of AdsUpdater: two of its three steps. Each replaces its table with the
	// server's rows on a worker thread, one table update at a time.
	public partial class AdsUpdater
	{
		private void InitPopProperties(JArray promotionsData)
		{
			UpdateTable(() =>
			{
				yosh.DeleteAll<POPProperties>(null);
				foreach (JToken pop in promotionsData)
					yosh.InsertSync(pop.ToObject<POPProperties>(), null);
			});
		}

		/// <summary>
		/// The queue is one for all POPs (Priority is its key): the first POP that names a priority sets it.
		/// </summary>
		private void InitAdsProviderPriorityQueue(JArray promotionsData)
		{
			UpdateTable(() =>
			{
				SortedDictionary<int, string> queue = new SortedDictionary<int, string>();
				foreach (JToken pop in promotionsData)
					foreach (JToken provider in pop["AdsProviders"] ?? new JArray())
						if (!queue.ContainsKey((int)provider["Priority"]))
							queue.Add((int)provider["Priority"], (string)provider["Provider"]);
				yosh.DeleteAll<AdsProviderPriorityQueueElement>(null);
				foreach (KeyValuePair<int, string> element in queue)
					yosh.InsertSync(new AdsProviderPriorityQueueElement { Priority = element.Key, Provider = element.Value }, null);
				providerPriorityUpdated = true;
			});
		}

		private void UpdateTable(Action update)
		{
			Loom.StartSingleThread(() =>
			{
				tableUpdateLock.WaitOne();
				try
				{
					update();
				}
				catch (Exception e)
				{
					Logger.e(Logger.Type.Cockpit, "Ads tables not updated - " + e.Message);
				}
				finally
				{
					tableUpdateLock.Release();
				}
				StepFinished();
			});
		}
	}
}
