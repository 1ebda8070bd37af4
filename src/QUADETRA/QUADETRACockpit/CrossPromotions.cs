/*
 * Clears both cross-promotion tables, then adds one queue row per queue entry and one properties
 * row per distinct Id. Creatives to fetch are collected by name first, so a name shared by several
 * entries is downloaded once. The counter is set before any request starts, and every answer
 * lowers it, whether the download worked or not; the step finishes at zero, or at once when there
 * is nothing to fetch.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAYosh;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Turns the server's promotions into the cross-promotion tables and cached creatives that
	/// CrossPromotion reads. The tables are replaced; a creative of the screen's orientation is downloaded
	/// when it is not cached or when its POP's CrossPromotionsLastUpdated differs from the stored one.
	/// Initialized once every download has answered.
	/// </summary>
	public class CrossPromotions : SyncObjectParams<CrossPromotions>
	{
		private int downloads;

		public static CrossPromotions Instance(JArray promotionsData)
		{
			return InstanceP(promotionsData);
		}

		protected override void Init()
		{
			base.Init();
			stepsToInitialize = 1;
		}

		protected override void AcquireData(params object[] args)
		{
			Yosh yosh = Yosh.Instance;
			yosh.DeleteAll<CrossPromotionQueueElement>(null);
			yosh.DeleteAll<CrossPromotionProperties>(null);
			CrossPromotionCachedList cached = new CrossPromotionCachedList().InitFromCache();
			string side = Utils.ScreenOrientation == "vertical" ? "Vertical" : "Horizontal";
			Dictionary<string, string> creatives = new Dictionary<string, string>();
			HashSet<int> stored = new HashSet<int>();

			foreach (JToken popData in (JArray)args[0])
			{
				POPs pop;
				// POP names that are not in the POPs enum are skipped, and none of their rows are
				// stored.
				if (!Enum.TryParse((string)popData["POPName"], out pop))
					continue;
				long lastUpdated = (long)popData["CrossPromotionsLastUpdated"];
				bool changed = CockpitPrefs.GetCrossPromotionLastUpdated(pop) != lastUpdated;
				// The new stamp is stored before the downloads answer. A failed download is
				// therefore fetched on the next run only if its file is missing from the cache.
				CockpitPrefs.SetCrossPromotionLastUpdated(pop, lastUpdated);

				foreach (JToken cp in popData["CrossPromotionsQueue"] ?? new JArray())
				{
					int id = (int)cp["Id"];
					yosh.InsertSync(new CrossPromotionQueueElement { POPName = pop.ToString(), CrossPromotionId = id, LocationInQueue = (int)cp["LocationInQueue"] }, null);
					// A promotion queued under two POPs gets two queue rows but only one
					// properties row.
					if (stored.Add(id))
						yosh.InsertSync(cp.ToObject<CrossPromotionProperties>(), null);
					// On a vertical screen this reads "AdVerticalName" and "AdVerticalUrl".
					string name = (string)cp["Ad" + side + "Name"];
					if (changed || !cached.Contains(name + CrossPromotionCached.CP_CACHED_FILE_EXTENSION))
						creatives[name] = (string)cp["Ad" + side + "Url"];
				}
			}

			downloads = creatives.Count;
			if (downloads == 0)
				StepFinished();
			foreach (KeyValuePair<string, string> creative in creatives)
				Download(creative.Key, creative.Value);
		}

		private void Download(string name, string url)
		{
			CockpitHttp.Get(url, (HTTPRequest request, HTTPResponse response) =>
			{
				Texture2D texture = new Texture2D(2, 2);
				// LoadImage replaces the 2x2 placeholder with the decoded image. A non-200 reply
				// or data that does not decode is logged and not cached.
				if (response != null && response.StatusCode == 200 && texture.LoadImage(response.Data))
					new CrossPromotionCached(texture, name);
				else
					Logger.e(Logger.Type.Cockpit, "Cross promotion creative not downloaded - " + name);
				if (--downloads == 0)
					StepFinished();
			}, (HTTPRequest request) => request.Send());
		}
	}
}
