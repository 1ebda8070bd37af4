using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using System;
using QUADETRA.QUADETRAUtils;
using System.Threading;
using Prime31;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRALoom;
using QUADETRA.POAIAP;
using QUADETRA.QUADETRANative;

namespace QUADETRA.QUADETRACockpit
{
	public class Cockpit
	{
		/// <summary>
		/// The chain below calls StepReached once per stage, so this count sets how far each step
		/// moves the bar toward 100.
		/// </summary>
		private const int NUM_OF_PROGRESS_STEPS = 20;

		public static event Action<int, string> OnProgress;
		public static event Action OnInitialized;
		public static event Action<bool> BecameActiveAfterBackgroundEvent;
		public bool Initialized = false;

		#region singleton


		private static Cockpit instance = null;
		private static object CockpitLock = new object();

		public static Cockpit Instance{ 
			get {
				if (instance == null) 
				{
					lock (CockpitLock) 
					{
						if (instance == null) 
						{
							instance = new Cockpit ();
						}
					}
				}

				return instance;
			}
		}

		#endregion

		private Session session;
		private Game game;
		private Device device;

		// users
		private User user;

		// loading bar
		private ProgressManager cockpitProgress;

		// loggers
		private UserLoginLogger userLoginLogger;
		private PromotionLogger promotionLogger;

		private Cockpit()
		{
			// cockpitIsDisabled
			if (!CockpitSettings.Instance.Enabled) 
			{
				// When disabled, this reports 100 at once and returns before the controller,
				// session and progress manager exist. The controller's cockpit field then stays
				// null, so Pause and Resume are never routed here.
				ProgressManagerOnProgress (100, "Cockpit is disabled");
				return;
			}

			// The controller gets its reference to this instance before the asynchronous init
			// chain starts, so its timeout and focus handlers can reach it.
			CreateController ();
			ProgressManager.OnProgress += ProgressManagerOnProgress;
			// The progress texts are copied into a new list, so the manager does not share the
			// settings array.
			cockpitProgress = new ProgressManager (NUM_OF_PROGRESS_STEPS, new List<string> (CockpitSettings.Instance.ProgressTexts), 3500L);

			Init ();
		}

		/// <summary>
		/// Creates and initializes the cockpit
		/// </summary>
		private void CreateController()
		{
			CockpitController cockpitController = SingletonGO<CockpitController>.Instance;
			cockpitController.GetComponent<CockpitController> ().cockpit = this;
		}

		private void ProgressManagerOnProgress(int progress, string text)
		{
			if (OnProgress != null)
				OnProgress (progress, text);

			// Initialized is set only when OnInitialized has a subscriber. Unsubscribing here
			// means a later 100, for example from the timeout path after normal completion, raises
			// OnInitialized only once.
			if (progress == 100 && OnInitialized != null)
			{
				ProgressManager.OnProgress -= ProgressManagerOnProgress;
				QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Cockpit Initialized");

				Initialized = true;
				OnInitialized ();
			}
		}

		public void Pause()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Cockpit Paused");

			// local notification manger handles its scheduling automatically on pause
			LocalNotificationManager.Schedule ();

			// handles its progress manager
			cockpitProgress.Pause();
			// The progress manager and session are paused after notifications are scheduled, so
			// both are suspended while the app is in the background.
			session.Pause ();
		}

		public void Resume()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Cockpit Resumed");

			// session is first to request data since it requires push token in the query string
			session.Resume();
			cockpitProgress.Continue();
			LocalNotificationManager.Unschedule();

			CallResumeForAds ();
		}

		private void CallResumeForAds()
		{
			Loom.StartSingleThread (() => 
				{
					// Wait for the impression logs (session requests) to be sent.
					Thread.Sleep(500);

					Loom.DispatchToMainThread(() => 
						{
							ResumeForAds();
						}
					);
				}
			);
		}

		/// <summary>
		/// Call this after the ending of ad creatives seen from an external app, to update the
		/// ads status with the server.
		/// </summary>
		private void ResumeForAds()
		{
			// wait for AdsLoggerManagers to be created with the right userId
			if (!Initialized)
				return;

			// If we came from external ads
			bool outFromActions = WentOutForActions ();
			// The flag is cleared only on this path. Otherwise a normal resume re-syncs game
			// parameters with the server, once the user is known (a load that timed out may end
			// before it).
			if (outFromActions) 
			{
				ResumedFromActions ();
			}
			else if (user != null)
			{
				// Sync parameters with the server on resume
				GameParameters.Instance (user.Id, game.Id).ReInit ();
			}

			// Subscribers learn whether the app came back from an external action, which is
			// decided before the flag is cleared.
			if (BecameActiveAfterBackgroundEvent != null)
				BecameActiveAfterBackgroundEvent (outFromActions);
		}

		public static void WillLeaveForActions()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "----- WillLeaveForActions -----");

			// The flag is stored in prefs rather than in a field, so it is still set on the next
			// resume even if the process was recreated meanwhile.
			QUADETRACockpit.CockpitPrefs.OutFromAppForActions = true;
		}

		private void ResumedFromActions()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "----- ResumedFromActions -----");

			QUADETRACockpit.CockpitPrefs.OutFromAppForActions = false;
		}

		public static bool WentOutForActions()
		{
			return QUADETRACockpit.CockpitPrefs.OutFromAppForActions;
		}
		// Initializes our cockpit
		private void Init()
		{
			// the cockpit session
			session = Session.Instance;
			// Start and the first step are reported before any third-party setup, so the bar moves
			// immediately.
			cockpitProgress.Start ();
			cockpitProgress.StepReached ();

			QUADETRALogger.Logger.d(QUADETRALogger.Logger.Type.Cockpit, "Started Cockpit Initialization...");

			InitThirds ();
			// The instance is requested only for its creation side effect, which has to happen
			// before the game init chain begins.
			AdsLoggerManager adsLoggerManager = Singleton<AdsLoggerManager>.Instance;
			InitGame();

		}

		/// <summary>
		/// Initializes third libraries
		/// </summary>
		private void InitThirds()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Initializing Thirds...");

			// Set up the notification manager
			if (NotificationManagerSettings.Instance.requestNotificationPermissionOnLaunchForIOS) {
				LocalNotificationManager.RequestPermissions ();
			}

			BestHTTP.HTTPManager.Setup ();

			// try connecting to game services
			if (GameServicesPrefs.ConnectedBefore) 
			{
				QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Connecting to game services");
				GameServices.Instance.Authenticate (null);
			}

			// flurry
			string flurryAPIKey = CockpitSettings.Instance.FlurryAndroidAPIKey;
			FlurryAnalytics.startSession (flurryAPIKey, true);

			// deep link manager
			FacebookManager dl = SingletonGO<FacebookManager>.Instance;

			// send the logs whenever a score is posted
			GameServices.OnScorePosted += GameServicesOnScorePosted;

			// request data from our app store
			IAP.RequestProductData (null);
		}

		private void GameServicesOnScorePosted ()
		{
			SendLogs ();
		}

		private void InitGame()
		{
			cockpitProgress.StepReached();

			// The handler is subscribed before Game.Instance is touched, so an initialization that
			// completes synchronously is not missed.
			Game.OnInitialized += HandleOnGameInitialized;
			game = Game.Instance;
		}

		/// <summary>
		/// Async callback for when the game is initialized
		/// </summary>
		private void HandleOnGameInitialized ()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Game initialized");
			// Set here too: a synchronous initialization runs this before InitGame's assignment returns.
			game = Game.Instance;

			cockpitProgress.StepReached();
			// Unsubscribing keeps any later raise of Game.OnInitialized from restarting the device
			// and user chain.
			Game.OnInitialized -= HandleOnGameInitialized;
			InitDevice ();
		}

		/// <summary>
		/// Initialize the device
		/// </summary>
		private void InitDevice()
		{
			cockpitProgress.StepReached();

			// As with Game, the subscription comes before Device.Instance is created.
			Device.OnInitialized += HandleOnDeviceInitialized;
			device = Device.Instance;
		}

		/// <summary>
		/// Async callback for when the device is initialized
		/// </summary>
		private void HandleOnDeviceInitialized ()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Device initialized");
			device = Device.Instance;

			cockpitProgress.StepReached();
			Device.OnInitialized -= HandleOnDeviceInitialized;
			InitUser ();
		}

		/// <summary>
		/// Initialize the user
		/// </summary>
		private void InitUser()
		{
			cockpitProgress.StepReached();
			user = User.Instance;

			// user does not exist - register it
			if (user.Id == User.USER_ID_DOES_NOT_EXIST) 
			{
				// Id 0 means no user is stored in prefs, so registration is needed. Any other Id
				// skips straight to login.
				RegisterUser ();
			} else 
			{
				UserInitFinished ();
			}
		}

		/// <summary>
		/// Registers the user to the cockpit
		/// </summary>
		private void RegisterUser()
		{
			cockpitProgress.StepReached();

			// Push notifications are always sent as enabled, with an empty push token and an empty
			// game center name.
			user.Register (game.Platform, game.Id, device.DeviceIdentifier, device.DeviceModel, device.SystemVersion, device.Language, device.Location, device.GameVersion,
				true, string.Empty, device.DeviceJailbroken, string.Empty, OnUserRegistered);
		}

		/// <summary>
		/// Callback method for User.Register()
		/// </summary>
		private void OnUserRegistered(int userId, int registrationStatus)
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "User registered");

			cockpitProgress.StepReached ();

			// if user already exists (should happen when no caching options)
			if (registrationStatus == User.REGISTER_FAILED_USER_EXIST) 
			{
				// The server already holds this device's user. Register has already saved the
				// returned Id, so that user's data for this game is deleted and the record is then
				// updated.
				user.DeleteData (game.Id, OnUserDataDeleted);
				return;
			}

			UserInitFinished ();
		}

		/// <summary>
		/// Callback method for User.DeleteData()
		/// </summary>
		private void OnUserDataDeleted(bool success)
		{
			cockpitProgress.StepReached ();

			// retry update
			UpdateUser ();
		}

		/// <summary>
		/// Updates the user
		/// </summary>
		private void UpdateUser()
		{
			cockpitProgress.StepReached();

			user.Update (game.Platform, game.Id, device.DeviceIdentifier, device.DeviceModel, device.SystemVersion,
				device.Language, device.Location, device.GameVersion, true, string.Empty, device.DeviceJailbroken, string.Empty, OnUserUpdated);
		}

		/// <summary>
		/// Callback method for User.Update()
		/// </summary>
		private void OnUserUpdated()
		{
			cockpitProgress.StepReached ();
			UserInitFinished ();
		}

		/// <summary>
		/// During Cockpit.Init(), when the user info / registration is about to finish.
		/// If there is internet connectivity, user and device should be fully initialized.
		/// </summary>
		private void UserInitFinished()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "User initialized");
			cockpitProgress.StepReached ();

			// handles login related stuff
			user.Login();

			// proceed
			if (CockpitPrefs.AdsFree) {
				InitAdsManager ();
			} else {
				InitAdsUpdater ();
			}
		}

		/// <summary>
		/// Initialize AdsUpdater object
		/// </summary>
		private void InitAdsUpdater()
		{
			cockpitProgress.StepReached ();
			AdsUpdater.OnInitialized += AdsUpdaterOnInitialized;
			AdsUpdater.Instance(user.Id, game.Id);
		}

		private void AdsUpdaterOnInitialized ()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Ads updater initialized");
			cockpitProgress.StepReached ();
			AdsUpdater.OnInitialized -= AdsUpdaterOnInitialized;

			// allow the ads manager to request for data debug mode
			AdsManagerEventHandler.RequestPromotionDataEvent += RequestPromotionData;

			InitAdsManager();
		}

		private void RequestPromotionData()
		{
			AdsUpdater.Instance(user.Id, game.Id).ReInit();
		}

		/// <summary>
		/// Initialize ads manager object
		/// </summary>
		private void InitAdsManager()
		{
			cockpitProgress.StepReached ();
			AdsManager.OnInitialized += AdsManagerOnInitialized;
			AdsManager adsManager = AdsManager.Instance;
		}

		private void AdsManagerOnInitialized ()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Ads manager initialized");
			cockpitProgress.StepReached ();
			AdsManager.OnInitialized -= AdsManagerOnInitialized;
			InitGameParameters ();
		}

		/// <summary>
		/// Initialize game parameters
		/// </summary>
		private void InitGameParameters()
		{
			cockpitProgress.StepReached();

			// The handler is subscribed before the instance is requested, for the same reason as
			// Game and Device.
			GameParameters.OnInitialized += GameParametersOnInitialized;
			GameParameters.Instance(user.Id, game.Id);
		}

		private void GameParametersOnInitialized ()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Game parameters initialized");
			GameParameters.OnInitialized -= GameParametersOnInitialized;

			cockpitProgress.StepReached();

			InitLoggers ();
		}

		/// <summary>
		/// Initializes all loggers
		/// </summary>
		private void InitLoggers()
		{
			QUADETRALogger.Logger.d (QUADETRALogger.Logger.Type.Cockpit, "Init loggers");
			cockpitProgress.StepReached ();

			// allow logs to be sent by external classes
			PromotionLogger.PromotionLogsSavedEvent += SendLogs;

			// Both loggers must be assigned before SendLogs, which calls PublishLogs on each.
			userLoginLogger = UserLoginLogger.Instance;
			promotionLogger = PromotionLogger.Instance;

			SendLogs ();

			// Finished
			Finished ();
		}

		/// <summary>
		/// Shows a dialog telling the user that no internet connection was detected.
		/// </summary>
		public static void ShowNoConnectivityDialog(Action callback)
		{
			DialogManager.Instance.Message ("No Internet Connection", "Hold your horses!\nNo internet detected. Please check your connection to God.", "Mmm... Ok...?", () => 
			{
				if(callback != null) callback();
			});
		}

		private void SendLogs()
		{
			// A score posted after a load that timed out may come before InitLoggers; the logs stay
			// stored until then.
			if (userLoginLogger == null || promotionLogger == null)
				return;
			userLoginLogger.PublishLogs();
			promotionLogger.PublishLogs();
		}

		/// <summary>
		/// Jumps straight to the end of loading and skips any steps that have not yet been reached.
		/// </summary>
		public void FinishOnTimeout()
		{
			Finished ();
		}

		/// <summary>
		/// Cockpit finishes its initialization process
		/// </summary>
		private void Finished()
		{
			cockpitProgress.FinishedLoading ();
		}

		public static void AdsFreeAcquired()
		{
			// The ads-free state is persisted before the banner is hidden, so it still holds if
			// hiding fails or the app restarts.
			CockpitPrefs.AdsFree = true;
			AdsManager.Instance.HideBanner ();
		}

		public static bool AdsFree
		{
			get {return QUADETRACockpit.CockpitPrefs.AdsFree; }
		}
			
		public static void ScheduleNotification(string notificationTitle, string notificationText, float delayInSecs)
		{
			LocalNotificationManager.ScheduleNotification (notificationTitle, notificationText, delayInSecs);
		}

		public static void RequestNotificationPermissions() {
			LocalNotificationManager.RequestPermissions ();
		}
	}
}
