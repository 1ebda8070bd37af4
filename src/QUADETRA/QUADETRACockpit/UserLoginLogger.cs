/*
 * Stores login rows through yosh and sends all stored rows in one batch. Saving and sending both
 * run through the base's Register. Rows are deleted one by one only after a successful reply, so a
 * failed or missing response keeps them for the next PublishLogs.
 */
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Stores a UserLoginLog row at each login and sends the stored rows, as PromotionLogger does with its own
	/// ({"userLoginLogs": [...], "currentTimestamp": "..."}, deleted once the server took them).
	/// </summary>
	public class UserLoginLogger : LoggerObject<UserLoginLogger>
	{
		public void SaveLog()
		{
			long timestamp = Utils.CurrentTimestamp;
			// Adding a long to a string concatenates them, so the key is the Unix seconds followed
			// by the device id; two logins in the same second on one device get the same key.
			SaveLog(new UserLoginLog { timestamp = timestamp, clientUnique = timestamp + UnityEngine.SystemInfo.deviceUniqueIdentifier });
		}

		/// <summary>
		/// Only UserLoginLog rows are stored.
		/// </summary>
		public override void SaveLog<DBLogObject>(DBLogObject dbLogObject)
		{
			Register(() =>
			{
				UserLoginLog log = dbLogObject as UserLoginLog;
				if (log == null)
					return;
				Logger.d(Logger.Type.Cockpit, "Saving user login log. " + log);
				yosh.InsertSync(log, null);
			});
		}

		public override void PublishLogs()
		{
			Register(() => yosh.SelectTable<UserLoginLog>((List<UserLoginLog> rows) =>
			{
				// An empty table sends no request.
				if (rows.Count == 0)
					return;
				JObject body = new JObject();
				body.Add("userLoginLogs", JArray.FromObject(rows));
				body.Add("currentTimestamp", Utils.CurrentTimestamp.ToString());
				string logs = body.ToString(Formatting.None);
				Logger.d(Logger.Type.Cockpit, "Sending user login logs.\n" + logs);

				CockpitHttp.Post(Urls.PostPromotionLogs(user.Id, game.Id), (HTTPRequest request, HTTPResponse response) =>
				{
					// Only the rows read for this send are deleted, so rows saved while the
					// request was pending stay for the next send.
					if (response != null && CockpitHttp.RequestSucceeded(CockpitHttp.ParseJson(response.DataAsText)))
						foreach (UserLoginLog row in rows)
							yosh.Delete(row, null);
					else
						Logger.d(Logger.Type.Cockpit, "Unable to send user login logs.");
				}, (HTTPRequest request) =>
				{
					// The hash and the UTF-8 body both come from the same logs string, so the
					// header matches exactly what is sent.
					request.SetHeader("content-md5", GenerateMD5(logs));
					request.RawData = Encoding.UTF8.GetBytes(logs);
					request.Send();
				}, true);
			}));
		}
	}
}
