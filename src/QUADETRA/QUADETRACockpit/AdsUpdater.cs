/*
 * Fetches the user's promotions from the server and uses them to prepare ad state before this
 * object reports itself initialized. AcquireData requests the data. A null result skips every
 * remaining step; otherwise the same array feeds pop properties, ad provider priority and cross
 * promotions, in that order. Parsing runs on a Loom thread, and each result is dispatched back to
 * the main thread before the callback runs.
 */
using System;
using System.Threading;
using BestHTTP;
using Newtonsoft.Json.Linq;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRALoom;
using QUADETRA.QUADETRAYosh;

namespace QUADETRA.QUADETRACockpit
{
    public partial class AdsUpdater : SyncObjectParams<AdsUpdater>
    {
        private Yosh yosh;
        private bool providerPriorityUpdated = false;

        /// <summary>
        /// Static, so one semaphore is shared by every AdsUpdater; it is created with one free slot
        /// out of a maximum of one, so only one holder can enter at a time.
        /// </summary>
        static Semaphore tableUpdateLock = new Semaphore(1, 1);

        /// <summary>
        /// The arguments are passed on in this order, because AcquireData reads userId from args[0]
        /// and gameId from args[1].
        /// </summary>
        public static AdsUpdater Instance(int userId, int gameId)
        {
            return InstanceP(userId, gameId);
        }

        protected override void Init()
        {
            base.Init();

            Logger.d(Logger.Type.Cockpit, "Initializing ads updater...");
            yosh = Yosh.Instance;
            // Init expects three StepFinished calls: one each from the pop setup, the priority
            // setup and the cross-promotion callback.
            stepsToInitialize = 3;
        }

        protected override void AcquireData(params object[] args)
        {
            // Both values are unboxed directly, so anything other than a boxed int throws
            // InvalidCastException.
            int userId = (int) args[0];
            int gameId = (int) args[1];

            GetDataFromServer(userId, gameId, delegate(JArray promotionsData)
            {
                // Null means the response was missing, the status was not 200, the server reported
                // "fail" or there was no data; SkipAllSteps replaces all three setups.
                if (promotionsData == null)
                {
                    SkipAllSteps();
                    return;
                }

                InitPopProperties(promotionsData);
                InitAdsProviderPriorityQueue(promotionsData);
                InitPromotions(promotionsData);
            });
        }

        private delegate void OnServerDataRetrieved(JArray promotionsData);

        private void GetDataFromServer(int userId, int gameId, OnServerDataRetrieved callback)
        {
            // A null callback is logged and no request is made.
            if (callback == null)
            {
                Logger.e(Logger.Type.Cockpit, "GetDataFromServer callback is null");
                return;
            }

            // The second delegate receives the request and calls Send on it; the first delegate
            // handles the response.
            CockpitHttp.Get(Urls.GetUserPromotions(userId, gameId), delegate(HTTPRequest req, HTTPResponse response)
            {
                // A null response is reported straight from this callback, without going through
                // Loom.
                if (response == null)
                {
                    Logger.e(Logger.Type.Cockpit, "Get user promotions - response is null");
                    callback(null);
                    return;
                }

                // The status check, JSON parsing and logging run on a Loom thread; each callback
                // is dispatched back to the main thread so the setups it starts run there.
                Loom.StartSingleThread(delegate
                {
                    if (response.StatusCode == 200)
                    {
                        // A reply that is not JSON, or has no "status" key, carries no data, so the
                        // callback gets null.
                        JObject result = CockpitHttp.ParseJson(response.DataAsText) ?? new JObject();
                        Logger.d(Logger.Type.Cockpit, result.ToString());

                        // A "fail" status calls ResetUserOnFail on this worker thread, before null
                        // is dispatched to the callback.
                        if ((string)result["status"] == "fail")
                        {
                            Logger.e(Logger.Type.Cockpit, "Get user promotions request failed - " + result["message"]);
                            User.Instance.ResetUserOnFail();
                            Loom.DispatchToMainThread(delegate
                            {
                                callback(null);
                            });
                            return;
                        }

                        // The cast needs "data" to be a JSON array; if the key is missing, the
                        // result is null, which the callback treats as a failure.
                        var promotionsData = (JArray) result["data"];
                        Loom.DispatchToMainThread(delegate
                        {
                            callback(promotionsData);
                        });
                    }
                    else
                    {
                        // Any status other than 200 ends in the same null callback, with
                        // response.Message logged.
                        Logger.e(Logger.Type.Cockpit, "Get user promotions response error - " + response.Message);
                        Loom.DispatchToMainThread(delegate
                        {
                            callback(null);
                        });
                    }
                });
            }, delegate(HTTPRequest request) { request.Send(); });
        }

        private void InitPromotions(JArray promotions)
        {
            InitCrossPromotions(promotions);
        }

        private void InitCrossPromotions(JArray promotionsData)
        {
            // Subscribing before calling Instance means an OnInitialized raised while
            // CrossPromotions is being created still reaches the handler.
            CrossPromotions.OnInitialized += CrossPromotionsInitialized;
            CrossPromotions.Instance(promotionsData);
        }

        private void CrossPromotionsInitialized()
        {
            Logger.d(Logger.Type.Cockpit, "Cross promotions initialized");
            // Detaching first means a later raise of this event cannot finish a second step from
            // here.
            CrossPromotions.OnInitialized -= CrossPromotionsInitialized;

            StepFinished();
        }
    }
}
