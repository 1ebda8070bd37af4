/*
 * Records promotion events as PromotionLog rows in the local store through yosh, and later uploads
 * all stored rows to the server in one JSON body. Every public operation runs its work through
 * Register, from LoggerObject. A save first looks up the POP's numeric id in POPProperties and
 * then inserts the row. Publishing reads the table, serialises it with a current timestamp, posts
 * it with an MD5 header, and deletes only the rows it sent once the server answers 200. The
 * clientUnique string is shared between saves.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRAYosh;
using SQLite4Unity3d;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAEventerBus;

namespace QUADETRA.QUADETRACockpit
{

    public class PromotionLogger : LoggerObject<PromotionLogger>
    {
        private delegate void OnPopIdRetrieved(int popId);
        private delegate void PromotionLogsRetrieved(string promotionLogs, List<PromotionLog> rows);

        /// <summary>
        /// Timestamp followed by the device identifier, rebuilt by each save that asks for it;
        /// saves with updateClientUnique false reuse the last value, so related logs share one id.
        /// It is empty until the first updating save.
        /// </summary>
        private string clientUnique = string.Empty;

        public PromotionLogger()
        {
        }

        public static event Action PromotionLogsSavedEvent;

        #region implemented abstract members of LoggerObject

        /// <summary>
        /// Only PromotionLog objects are stored; any other type is dropped without notice. After
        /// the insert, FirePromotionLogsSavedEvent receives the affected row count.
        /// </summary>
        public override void SaveLog<DBLogObject>(DBLogObject dbLogObject)
        {
            Register(() =>
                {
                    if (typeof(DBLogObject) == typeof(PromotionLog))
                    {
                        // The cast goes through object because C# cannot cast an unconstrained
                        // type parameter straight to a class type.
                        PromotionLog promotionLog = (PromotionLog)(object)dbLogObject;

                        Logger.d(Logger.Type.Cockpit, "Saving promotion log. " + promotionLog);
                        yosh.InsertSync<PromotionLog>(promotionLog, FirePromotionLogsSavedEvent);
                    }
                });
        }

        private void FirePromotionLogsSavedEvent(int numOfAffectedRows)
        {
            Logger.d(Logger.Type.Cockpit, "Number of promotion logs saved: " + numOfAffectedRows.ToString());
            if (PromotionLogsSavedEvent != null)
                PromotionLogsSavedEvent();
        }

        /// <summary>
        /// If no POPProperties row matches pop, GetPopId never calls back and nothing is saved.
        /// </summary>
        public void SaveLog(POPs pop, int callForPromotion, string promotionType, string promotionIdentifier, int userAction, bool updateClientUnique = true)
        {
            Register(() =>
                {
                    GetPopId(pop, (int popId) =>
                        {
                            long timestamp = QUADETRAUtils.Utils.CurrentTimestamp;
                            if (updateClientUnique)
                            {
                                // A long plus a string concatenates, e.g. timestamp 1234 and
                                // device id ABC give "1234ABC".
                                clientUnique = timestamp + UnityEngine.SystemInfo.deviceUniqueIdentifier;
                            }

                            SaveLog(new PromotionLog{
                                timestamp = timestamp,
                                pointOfPromotionId = popId,
                                pointOfPromotionName = pop.ToString(),
                                callForPromotion = callForPromotion,
                                clientUnique = clientUnique,
                                promotionType = promotionType,
                                promotionIdentifier = promotionIdentifier,
                                userAction = userAction
                            });
                        });
                });
        }

        /// <summary>
        /// Rows are deleted only after HTTP 200; on any other status or a null response they stay
        /// and go out again with the next publish.
        /// </summary>
        public override void PublishLogs()
        {
            Register(() => 
                {
                    GetPromotionLogs((string promotionLogs, List<PromotionLog> rows) => 
                        {
                            Logger.d(Logger.Type.Cockpit, "Sending promotion logs.\n" + promotionLogs);
                            
                            CockpitHttp.Post(Urls.PostPromotionLogs(user.Id, game.Id),
                                (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) =>
                                {
                                    if (response != null && response.StatusCode == 200)
                                    {
                                        DeletePromotionLogs(rows);
                                    }
                                    else
                                    {
                                        Logger.d(Logger.Type.Cockpit, "Unable to send promotion logs.");
                                    }
                                },
                                (BestHTTP.HTTPRequest request) =>
                                {
                                    // The MD5 header comes from the same string whose UTF-8 bytes
                                    // form the body.
                                    request.SetHeader("content-md5", GenerateMD5(promotionLogs));
                                    request.RawData = Encoding.UTF8.GetBytes(promotionLogs);
                                    request.Send();
                                },
                                true);
                        });
                });
        }

        /// <summary>
        /// With an empty table the callback is never invoked, so nothing is sent. Otherwise it
        /// builds compact JSON of the form {"promotionsLogs":[...],"currentTimestamp":"..."} and
        /// passes along the rows it read, so only those are deleted later.
        /// </summary>
        private void GetPromotionLogs(PromotionLogsRetrieved callback)
        {
            if (callback == null)
                return;

            JArray
                promotionLogsJArray = new JArray();

            yosh.SelectTable<PromotionLog>((List<PromotionLog> rows) => 
                {
                    if (rows.Count == 0)
                        return;
                    
                    foreach (PromotionLog pl in rows)
                    {
                        promotionLogsJArray.Add(JObject.FromObject(pl));
                    }

                    JObject
                        returnObject = new JObject();

                    returnObject.Add("promotionsLogs", promotionLogsJArray);
                    // Wrapping the value in quotes before parsing makes the timestamp a JSON
                    // string, not a number.
                    returnObject.Add("currentTimestamp", JToken.Parse("\"" + Utils.CurrentTimestamp + "\""));

                    callback(returnObject.ToString(Newtonsoft.Json.Formatting.None), rows);
                });
        }

        /// <summary>
        /// Deletes the PromotionLog rows that were sent; rows saved meanwhile stay for the next send.
        /// </summary>
        private void DeletePromotionLogs(List<PromotionLog> rows)
        {
            foreach (PromotionLog row in rows)
            {
                yosh.Delete(row, null);
            }
        }

        /// <summary>
        /// Scans POPProperties for the first row whose POPName equals pop's string form and calls
        /// back with its POPId; with no match the callback is never called.
        /// </summary>
        private void GetPopId(POPs pop, OnPopIdRetrieved callback)
        {
            if (callback == null)
                return;

            yosh.SelectTableSync<POPProperties>((List<POPProperties> rows) => 
                {
                    foreach (POPProperties pp in rows)
                    {
                        if (pp.POPName == pop.ToString())
                        {
                            callback(pp.POPId);
                            return;
                        }
                    }
                });
        }

        #endregion
    }
}
