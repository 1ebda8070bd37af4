/*
 * Wraps the server calls that register the cockpit user, update its record and delete its data for
 * a game, with the user's Id stored in CockpitPrefs rather than in a field. Each call turns the
 * device and game values into a string form, sends it through CockpitHttp and reports back through
 * one of the delegates declared at the end. Every path that the response handler reaches calls the
 * callback when one is given, with an error status or false on failure, so a caller waiting on it
 * can move on. Parsing runs on a Loom worker thread and results are dispatched to the main thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BestHTTP;
using Newtonsoft.Json.Linq;

namespace QUADETRA.QUADETRACockpit
{
	public class User : QUADETRA.QUADETRAUtils.SyncObject<User>
	{
		/// <summary>
		/// Zero is both the "no stored user" marker and the Id passed to the register callback on
		/// any failure other than an existing user.
		/// </summary>
		public const int USER_ID_DOES_NOT_EXIST = 0;
		public const int REGISTER_SUCCEED = 1;
		public const int REGISTER_FAILED_USER_EXIST = 2;
		public const int REGISTER_FAILED_ERROR = 3;

		private static CockpitHttp.onRequestCreated cancelOngoingGetRequest;
		private static CockpitHttp.onRequestCreated cancelOngoingPutRequest;

		public User()
		{}

		// properties
		public int Id
		{
			// Reads and writes go straight to CockpitPrefs, so every User instance sees the same
			// Id, and Register's assignments are visible to Cockpit as soon as they are made.
			get { return CockpitPrefs.UserId; }
			private set { CockpitPrefs.UserId = value; }
		}

		protected override void Init()
		{
			base.Init();
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Initializing user...");
		}

		public void Register(string platform, int gameId, string deviceIdentifier, string deviceModel, string systemVersion,
			string language, string location, string gameVersion, bool pushNotifications, string pushToken, bool deviceJailbroken, string gameCenterUsername, onUserRegistered callback)
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Registering user...");

			Dictionary<string, string> parameters = UserParamsToDict (platform, gameId, deviceIdentifier, deviceModel,
				systemVersion, language, location, gameVersion, pushNotifications, pushToken, deviceJailbroken, gameCenterUsername);

			// The whole Post is wrapped in a ThreadStart and started on its own Loom thread below,
			// whereas Update and DeleteData call CockpitHttp on the calling thread.
			ThreadStart APICall = () => CockpitHttp.Post(Urls.RegisterUser(), parameters, (request, response) => 
				{
					// internet connectivity issue or response error
					if(response == null)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Register user - response is null");
						if(callback != null)
							callback (USER_ID_DOES_NOT_EXIST, REGISTER_FAILED_ERROR);
						return;
					}

					// The null and non-200 branches call the callback directly on whatever thread
					// CockpitHttp uses, not dispatched to the main thread like the branches
					// further down.
					if(response.StatusCode != 200)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Register user response error - "+response.Message);
						if(callback != null)
							callback (USER_ID_DOES_NOT_EXIST, REGISTER_FAILED_ERROR);
						return;
					}

					// The response body is parsed off the main thread, and from here every
					// callback is sent back with DispatchToMainThread.
					QUADETRALoom.Loom.StartSingleThread( () => 
						{
							// if the process was cancelled previously
							if(CockpitHttp.RequestFailed(request))
							{
								QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Unable to register user");
								if(callback != null)
								{
									QUADETRALoom.Loom.DispatchToMainThread(() => {
										callback (USER_ID_DOES_NOT_EXIST, REGISTER_FAILED_ERROR);
									});
								}
								return;
							}

							try
							{
								JObject json = CockpitHttp.ParseJson (response.DataAsText);

								QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, json.ToString());

								// A failure reply with the message "User already exists" still
								// carries the existing user's id in data, so it is stored before
								// REGISTER_FAILED_USER_EXIST is reported. Any other failure
								// message falls through to the success path below.
								if(CockpitHttp.RequestFailed(json))
								{
									string message = json["message"].ToString();
									if(message == "User already exists")
									{
										QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "User already exist");

										Id = Int32.Parse(json["data"]["id"].ToString());

										if(callback != null)
										{
											QUADETRALoom.Loom.DispatchToMainThread(() => {
												callback (Id, REGISTER_FAILED_USER_EXIST);
											});
										}
										return;
									}
								}

								// For example a reply whose data.id is "42" stores 42 in prefs and
								// reports (42, REGISTER_SUCCEED). A missing data or id key, or a
								// non-numeric id, throws here and ends in the catch.
								Id = Int32.Parse(json["data"]["id"].ToString());
								if(callback != null)
								{
									QUADETRALoom.Loom.DispatchToMainThread(() => {
										callback (Id, REGISTER_SUCCEED);
									});
								}
							}
							catch (Exception)
							{
								// Id is left unchanged when parsing throws, because every
								// assignment to it comes after a parse succeeds.
								if (callback != null) 
								{
									QUADETRALoom.Loom.DispatchToMainThread(() => {
										callback(USER_ID_DOES_NOT_EXIST, REGISTER_FAILED_ERROR);
									});
								}
							}
						}
					);
				}, (request) => 
					{
						request.Send();
					}
				, true);

			QUADETRALoom.Loom.StartSingleThread(APICall);
		}

		public void Update(string platform, int gameId, string deviceIdentifier, string deviceModel, string systemVersion,
			string language, string location, string gameVersion, bool pushNotifications, string pushToken, bool deviceJailbroken, string gameCenterUsername, onUserUpdated callback)
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Updating user...");

			Dictionary<string, string> parameters = UserParamsToDict (platform, gameId, deviceIdentifier, deviceModel,
				systemVersion, language, location, gameVersion, pushNotifications, pushToken, deviceJailbroken, gameCenterUsername);

			// The URL is built from the stored Id, so this depends on Register or an earlier run
			// having saved one. The callback takes no arguments, so the caller cannot tell success
			// from failure.
			CockpitHttp.Put (Urls.UpdateUser (Id), parameters, (req, response) =>
				{
					// internet connectivity issue or response error
					if(response == null)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Update user - response is null");
						if(callback != null)
							callback ();
						return;
					}

					if(response.StatusCode != 200)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Update user response error - "+response.Message);
						if(callback != null)
							callback ();
						return;
					}

					QUADETRALoom.Loom.StartSingleThread( () => 
						{	
							if(callback != null)
							{
								try
								{
									JObject jsonResponse = CockpitHttp.ParseJson (response.DataAsText);

									QUADETRALoom.Loom.DispatchToMainThread (() => {
										QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, jsonResponse.ToString ());
									});
								}
								catch(Exception){ /* ignore JSON parse errors*/ }

								QUADETRALoom.Loom.DispatchToMainThread(() => {
									callback ();
								});
							}	
						}
					);

				}, (request) => 
					{
						request.Send();
					}
				, true);
		}

		public void DeleteData(int gameId, onUserDataDeleted callback)
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Deleting user data - userId: "+Id+", gameId: "+gameId);

			// The callback reports true only when the body parses and RequestSucceeded accepts it;
			// any other outcome, including a parse exception, reports false.
			CockpitHttp.Delete (Urls.DeleteUserData (Id, gameId), (req, response) => 
				{		
					// internet connectivity issue or response error
					if(response == null)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Delete user data - response is null");
						if(callback != null)
							callback (false);
						return;
					}

					if(response.StatusCode != 200)
					{
						QUADETRALogger.Logger.e (QUADETRALogger.Logger.Type.Cockpit, "Delete user data response error - "+response.Message);
						if(callback != null)
							callback (false);
						return;
					}
						
					QUADETRALoom.Loom.StartSingleThread( () => 
						{
							if(callback != null)
							{
								try
								{
									// convert to json
									JObject jsonResponse = CockpitHttp.ParseJson (response.DataAsText);

									QUADETRALoom.Loom.DispatchToMainThread (() => {
										QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, jsonResponse.ToString ());
									});


									if(CockpitHttp.RequestSucceeded(jsonResponse))
									{
										QUADETRALoom.Loom.DispatchToMainThread(() => {
											callback(true);
										});

										return;
									}
								}
								catch(Exception){}
								QUADETRALoom.Loom.DispatchToMainThread(() => {
									callback(false);
								});
							}
						}
					);
				}, (request) => 
					{
						request.Send();
					}
				, true);
		}

		public void ResetUserOnFail()
		{
			// Setting the Id back to zero makes Cockpit's InitUser take the registration path
			// again on its next run.
			Id = USER_ID_DOES_NOT_EXIST;
		}

		private Dictionary<string, string> UserParamsToDict(string platform, int gameId, string deviceIdentifier, string deviceModel, string systemVersion,
			string language, string location, string gameVersion, bool pushNotifications, string pushToken, bool deviceJailbroken, string gameCenterUsername)
		{
			// Booleans go out as "1" or "0" and gameId as its decimal text, while the string
			// values are passed as given, so an empty push token or game center name is sent as an
			// empty field.
			return new Dictionary<string, string> ()
			{
				{"platform", platform},
				{"gameId", gameId.ToString ()},
				{"deviceIdentifier", deviceIdentifier},
				{"deviceModel", deviceModel},
				{"systemVersion", systemVersion},
				{"language", language},
				{"location", location},
				{"gameVersion", gameVersion},
				{"pushNotifications", pushNotifications ? "1":"0"},
				{"pushToken", pushToken},
				{"deviceJailbroken", deviceJailbroken ? "1" : "0"},
				{"gameCenterUsername", gameCenterUsername}
			};
		}

		public void Login()
		{
			// Login only stores a login log entry; Cockpit's SendLogs publishes it later through
			// UserLoginLogger.PublishLogs.
			UserLoginLogger.Instance.SaveLog();

			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "User Logged-In.");
		}


		public override string ToString()
		{
			return string.Format("[User: Id={0}]", Id);
		}

		public delegate void OnUserInfoRetrieved(int id);
		public delegate void onUserRegistered(int userId, int registrationStatus);
		public delegate void onUserUpdated();
		public delegate void onUserDataDeleted(bool success);
	}
}
