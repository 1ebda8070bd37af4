/*
 * Switches one scene between a menu root and a gameplay root, and lets a new round start only when
 * lives, game mode and purchases allow it. A static instance set in Awake backs the static API, so
 * the static methods that reach instance fields need a GameSceneManager that has already woken.
 * Lives events and ad events come back in as menu refreshes, input blocking and rescheduled local
 * notifications. Game mode, unlimited powerups, infinite life and the time-mode unlock are stored
 * as booleans in ExtendedPlayerPrefs. The back button walks a priority chain from the tutorial,
 * through dialogs, to the quit menu.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.Lives;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using QUADETRA.QUADETRAUtils;

public class GameSceneManager : MonoBehaviour {

    public GameObject gameplay;
    public GameObject menu;
    public GameObject waitForAdBlock;
    public GameObject waitForResponseBlock;
    public Banner banner;

    /// <summary>
    /// Assigned in Awake and read without a null check by the static methods below.
    /// </summary>
    static GameSceneManager instance;
    /// <summary>
    /// Counts of started games that send a Facebook app event. LoadGame checks the new total with
    /// IndexOf, so the 10th game logs "game 10" and the 11th logs nothing.
    /// </summary>
    List<int> gamesToLog = new List<int>(new int[] {3,5,10,20,30,50,100,200,500,1000});

    /// <summary>
    /// Read by RewardedVideoFinished to choose between an extra life (true) and one powerup use
    /// (false).
    /// </summary>
    public static bool rewardedVideoForLife = false;

    /// <summary>
    /// Cache flag for classicMode. LoadGame and ShowRestartDialog read classicMode directly, so
    /// they see the default true until IsClassicMode or SetClassicMode has run.
    /// </summary>
    static bool modeRetrived = false;
    static bool classicMode = true;

    /// <summary>
    /// Time.time when the restart dialog opened in timed mode. Zero means no pause is pending for
    /// HideRestartDialog to credit.
    /// </summary>
    float delayStartTime;
    /// <summary>
    /// True while the gameplay root is shown. LoadBack uses it to choose between in-game and menu
    /// handling.
    /// </summary>
    bool gameScreen = false;

    LivesManager livesManager;

    public static event Action onInfinitePowerupsActivated;
    public static event Action onInfiniteLife;
    public static event Action onTimeEnabled;

    /// <summary>
    /// These strings are the stored preference keys, so changing one orphans values already saved
    /// under it. IS_CLASSIC_MODE also serves as the analytics label in LoadGame.
    /// </summary>
    const string NUMBER_OF_GAMES_PLAYED = "NUMBER_OF_GAMES_PLAYDE",
    IS_CLASSIC_MODE = "classic",
    IS_UNLIMITED_POWERUPS_ACTIVATED = "doubler",
    IS_INFINITE_LIFE = "infinite_life",
    IS_TIME_ENABLED = "time_enabled";

    const int VIDEO_REWARD_POINTS = 100;

    /// <summary>
    /// livesManager is assigned in Awake, which Unity runs before OnEnable on the same object.
    /// Consuming a life only reschedules the notification; the other lives events also refresh any
    /// open panels.
    /// </summary>
    void OnEnable()
    {
        livesManager.onSetLives += UpdateGameMenu;
        livesManager.onLivesAdded += UpdateGameMenu;
        livesManager.onLivesRefilled += UpdateGameMenu;
        livesManager.onExtraLifeAdded += UpdateGameMenu;
        livesManager.onLivesConsumed += UpdateLivesNotification;

        RestoreIAPButtonScript.OnProductRestored += PurchaseManager.RestoreItem;

        AdsManagerEventHandler.RewardedVideoFinishedWithRewardEvent += RewardedVideoFinished;
        AdsManagerEventHandler.InterstitialWillShowSimpleEvent += DisableClicks;
        AdsManagerEventHandler.InterstitialDismissedSimpleEvent += EnableClicks;

        IAPNativeMessage.EnableMessageOnIAP();
    }

    /// <summary>
    /// Must mirror OnEnable exactly, so no handler stays attached to the static ad and IAP events
    /// after this object is disabled.
    /// </summary>
    void OnDisable()
    {
        livesManager.onSetLives -= UpdateGameMenu;
        livesManager.onLivesAdded -= UpdateGameMenu;
        livesManager.onLivesRefilled -= UpdateGameMenu;
        livesManager.onExtraLifeAdded -= UpdateGameMenu;

        livesManager.onLivesConsumed -= UpdateLivesNotification;

        RestoreIAPButtonScript.OnProductRestored -= PurchaseManager.RestoreItem;

        AdsManagerEventHandler.RewardedVideoFinishedWithRewardEvent -= RewardedVideoFinished;
        AdsManagerEventHandler.InterstitialWillShowSimpleEvent -= DisableClicks;
        AdsManagerEventHandler.InterstitialDismissedSimpleEvent -= EnableClicks;

        IAPNativeMessage.DisableMessageOnIAP();
    }

    /// <summary>
    /// While waitForAdBlock is active, Update ignores Escape, so back presses during an
    /// interstitial are swallowed.
    /// </summary>
    void DisableClicks(bool interstitialShowen)
    {
        waitForAdBlock.SetActive(interstitialShowen);
    }

    void EnableClicks()
    {
        waitForAdBlock.SetActive(false);
    }

    public static void StartWaitForIAP()
    {
        instance.waitForResponseBlock.SetActive(true);
    }

    public static void StopWaitForIAP()
    {
        instance.waitForResponseBlock.SetActive(false);
    }

    /// <summary>
    /// Only ever passes true to the panels, so it can enable the play option on a visible game-over
    /// or no-life panel but never turns it off.
    /// </summary>
    void UpdateGameMenu()
    {
        UpdateLivesNotification();
        if (livesManager.CanConsumeLives())
        {
            if (GameManager.instance.gameOver.isActiveAndEnabled)
            {
                GameManager.instance.gameOver.HavePlays(true, livesManager.HasFreeRefills());
            }
            if (MenuManager.instance.noLife.isActiveAndEnabled)
            {
                MenuManager.instance.noLife.HavePlays(true, livesManager.HasFreeRefills());
            }
        }
    }

    void UpdateLivesNotification()
    {
        // Unschedule runs first, so at most one full-lives reminder is pending. The reminder is
        // scheduled only when no life can be consumed and infinite life is off.
        LocalNotificationManager.Unschedule();
        if (!livesManager.CanConsumeLives() && !IsInfiniteLife()) //notificate of full lives
        {
            LocalNotificationManager.ScheduleNotification("Full Lives", "Your lives are full, play now!", livesManager.GetTimeToFullLivesInSeconds());
        }
    }

    void Awake()
    {
        //self activate the loading scene if was not activated from there
        if (!LoadingSequance.Initialized)
        {
            // LoadScene replaces this scene once the frame ends, so the rest of Awake still runs.
            SceneManager.LoadScene("Loading");
        }
        instance = this;
        livesManager = QUADETRA.Lives.LivesFactory.Get(QUADETRA.Lives.LivesIdentifiers.Main);
    }

    void Start()
    {
        // Positions are zeroed so both roots line up, whichever one gets activated next.
        instance.delayStartTime = 0;

        PurchaseManager.Init();
        UpdateLivesNotification();
        EnableClicks();

        instance.menu.transform.localPosition = Vector2.zero;
        instance.gameplay.transform.localPosition = Vector2.zero;

        // An active tutorial skips the menu and goes straight into gameplay.
        if (TutorialManager.ActiveTutorial())
        {
            LoadGame();
        }
        else
        {
            LoadMainMenu();
        }
    }

    void Update()
    {
        // On Android, Escape is the hardware back button.
        if ((Input.GetKeyDown(KeyCode.Escape)))
        {
            if (waitForAdBlock.activeSelf)
            {
                Debug.Log("ignoring back button on AD");
            }
            else
            {
                LoadBack();
            }
        }
    }

    public static void StartGame()
    {
        SceneManager.LoadScene("Main");
    }

    public static bool IsGameScreen()
    {
        return instance.gameScreen;
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    public static void RestartGame()
    {
        // The current round is closed before LoadGame. In classic mode LoadGame then consumes
        // another life for the restart.
        GameManager.instance.score.FinishRound();
        GameManager.restart = true;
        LoadGame();
    }

    public static void ShowRestartDialog()
    {
        // Classic mode has no clock to pause, so it keeps zero. Timed mode records when the pause
        // began.
        if (classicMode)
            instance.delayStartTime = 0;
        else
            instance.delayStartTime = Time.time;
        GameManager.instance.restartDialog.SetActive(true);
    }

    public static void HideRestartDialog()
    {
        if (instance.delayStartTime > 0)
        {
            // Credits the pause to the timer. For example, a dialog opened at 30.0 s and closed at
            // 34.5 s adds 4.5 s of pause time.
            GameManager.instance.timer.AddPauseTime(Time.time - instance.delayStartTime);
            instance.delayStartTime = 0;
        }
        GameManager.instance.restartDialog.SetActive(false);
    }

    public static void ShowGameOver()
    {
        RateUs.Activate();
        GameManager.instance.restartDialog.SetActive(false);

        if (GameManager.instance.score.score == 1100)
        {
            AchievementManager.Get(AchievementManager.ActionEvents.FinalScore1100).Achieve();
        }

        // The score is read before PostAndResetScore clears it. IsNewBest is checked only after
        // posting.
        int newScore = GameManager.instance.score.score;
        GameManager.instance.score.PostAndResetScore();

        bool isNewBest = ScoreCalculator.IsNewBest();
        // Timed mode can always replay here, whatever the lives count.
        bool canPlay = IsInfiniteLife() || instance.livesManager.CanConsumeLives() || !IsClassicMode();
        bool hasFreeLives = instance.livesManager.HasFreeRefills();
        bool canRewardWithVideo = !IsInfiniteLife() && AdsManager.Instance.HasRewardedVideo() && instance.livesManager.CanAddExtraLife();
        int bestScore = ScoreCalculator.GetBestScore(!IsClassicMode());
        GameManager.instance.gameOver.Show(isNewBest, canPlay, hasFreeLives, canRewardWithVideo, newScore, bestScore);
    }

    public static void LoadGame()
    {
        // Locked time mode starts the purchase and returns without starting a round. The callback
        // unlocks the mode and re-enters LoadGame only on success, and the check then passes.
        if (!classicMode && !IsTimeModeOpened())
        {
            if (!IsTimeModeOpened())
            {
                PurchaseManager.PurchaseItem(IAPProductEnum.TimeMode, (bool success) =>
                {
                    if (success)
                    {
                        OpenTimeMode();
                        LoadGame();
                    }
                });
            }
            return;
        }

        // A round starts with infinite life, a consumable life, an active tutorial, or timed mode.
        // Tutorial rounds skip life use, the games counter, analytics and the banner.
        if (IsInfiniteLife() || instance.livesManager.CanConsumeLives() || GameManager.instance.tutorial.active || !classicMode)
        {
            if (!GameManager.instance.tutorial.active)
            {
                if (classicMode)
                {
                    ConsumeLife();
                    // The check runs after consuming, so "Consumed all lives" is logged on the
                    // round that used the last life.
                    if (!instance.livesManager.CanConsumeLives())
                    {
                        Prime31.FlurryAnalytics.logEvent("Consumed all lives");
                    }
                }

                // Incremented and stored before the milestone check. A stored 9 becomes 10, which
                // matches gamesToLog.
                int playedGames = QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt(NUMBER_OF_GAMES_PLAYED,0)+1;
                QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt(NUMBER_OF_GAMES_PLAYED, playedGames);

                bool needsLog = instance.gamesToLog.IndexOf(playedGames) != -1;
                if(needsLog)
                {
                    QUADETRA.QUADETRACockpit.FacebookManager.LogAppEvent("game " + playedGames);
                }
                Prime31.FlurryAnalytics.logEvent("New " + (classicMode?IS_CLASSIC_MODE:"timed") + " game started");
                ShowBanner();
            }

            GameManager.restart = true;
            instance.gameScreen = true;
            instance.gameplay.SetActive(true);
            instance.menu.SetActive(false);

            if (GameManager.instance.tutorial.active)
            {
                MusicManagerHelper.PlayMusic(MusicManager.instance.menuMusic);
            }
            else if (classicMode)
            {
                MusicManagerHelper.PlayMusic(MusicManager.instance.classicMusic);
            }
            else
            {
                MusicManagerHelper.PlayMusic(MusicManager.instance.timedMusic);
            }
            GameManager.instance.Init();
        }
        else if (MenuManager.IsHome())
        {
            // Only reached in classic mode with no life and no infinite life outside the tutorial,
            // so canPlay is false here and the no-life panel offers refill or video instead.
            bool canPlay = IsInfiniteLife() || instance.livesManager.CanConsumeLives();
            bool hasFreeLives = instance.livesManager.HasFreeRefills();
            bool canRewardWithVideo = !IsInfiniteLife() && AdsManager.Instance.HasRewardedVideo() && instance.livesManager.CanAddExtraLife();
            MenuManager.instance.noLife.Show(canPlay, hasFreeLives, canRewardWithVideo);
        }
        else
        {
            // Outside the home menu, a blocked start only logs a warning.
            Debug.LogWarning("LoadGame() not available. canConsumeLives=" + instance.livesManager.CanConsumeLives());
        }
    }

    public static void ShowBanner()
    {
        instance.banner.Show();
    }

    public static void HideBanner()
    {
        instance.banner.Hide();
    }

    public static float BannerHeight()
    {
        // Returns 0 when the banner is off, so callers can subtract the height unconditionally.
        if (instance.banner.bannerOn)
        {
            return instance.banner.bannerHeight;
        }
        else
        {
            return 0;
        }
    }

    public static void LoadMainMenu()
    {
        HideBanner();
        // Restores normal time in case gameplay left the game slowed or paused.
        Time.timeScale = 1;
        MenuManager.instance.noLife.Hide();
        instance.gameScreen = false;
        instance.gameplay.SetActive(false);
        instance.menu.SetActive(true);
        GameModeSelect.Init();
        GameManager.instance.ReleaseChoice();
        GameManager.instance.bestScoreAnimation.confetti.Disable();
        PowerupManager.instance.Cancel();
        MusicManagerHelper.PlayMusic(MusicManager.instance.menuMusic);
    }

    public static void LoadBack()
    {
        // Priority order: a first-launch tutorial ignores back, any other tutorial exits to the
        // menu, and an open achievement detail closes. In-game, a store subpage steps back;
        // otherwise the restart dialog toggles or game over returns to the menu. In menus, back
        // goes home, then closes the no-life panel, then toggles the quit menu.
        if (GameManager.instance.tutorial.active && GameManager.instance.tutorial.firstLunch)
        {
            Debug.Log("ignoring back on tutorial");
            return;
        }

        if (GameManager.instance.tutorial.active)
        {
            GameManager.instance.tutorial.skipButton.SetActive(false);
            GameManager.instance.tutorial.active = false;
            GameManager.instance.tutorial.Release();
            GameManager.restart = true;
            LoadMainMenu();

        }
        else if (SelectedAchievement.IsActive())
        {
            SelectedAchievement.Hide();
        }
        else if (IsGameScreen() && !TutorialManager.ActiveTutorial())
        {
            if (ScrollStore.IsHome())
            {
                if (GameManager.instance.restartDialog.activeSelf)
                {
                    HideRestartDialog();
                }
                else if (GameManager.instance.gameOver.gameObject.activeSelf)
                {
                    GameManager.instance.gameOver.Hide();
                    LoadMainMenu();
                }
                else
                {
                    ShowRestartDialog();
                }
            }
            else
            {
                ScrollStore.Back();
            }
        }
        else
        {
            if (!MenuManager.IsHome())
            {
                MenuManager.GoHome();
            }
            else if (MenuManager.instance.noLife.gameObject.activeSelf)
            {
                MenuManager.instance.noLife.Hide();
            }
            else
            {
                MenuManager.ToggleQuitMenu();
            }
        }
    }

    public static void RewardedVideoFinished(bool rewardReceived)
    {
        // With the flag set but no room for an extra life, the reward grants nothing.
        if (rewardReceived && rewardedVideoForLife && instance.livesManager.CanAddExtraLife())
        {
            instance.livesManager.AddExtraLife();
            Prime31.FlurryAnalytics.logEvent("Completed Rewarded Video - Extra Life");
        }
        else if (rewardReceived && !rewardedVideoForLife)
        {
            ScrollStore.AddOneUse();
            Prime31.FlurryAnalytics.logEvent("Completed Rewarded Video - 1 Powerup");
        }
    }

    public static void ConsumeLife()
    {
        // Infinite life makes this a no-op.
        if (!IsInfiniteLife())
        {
            instance.livesManager.ConsumeLives(1);
        }
    }

    public static bool IsClassicMode()
    {
        // Loaded from prefs once per process; defaults to classic.
        if (!modeRetrived)
        {
            classicMode = ExtendedPlayerPrefs.GetBool(IS_CLASSIC_MODE, true);
            modeRetrived = true;
        }
        return classicMode;
    }

    public static void SetClassicMode(bool mode)
    {
        // Updates the cache and the stored value together. modeRetrived is left unchanged, so a
        // later IsClassicMode may reread the value just written.
        classicMode = mode;
        ExtendedPlayerPrefs.SetBool(IS_CLASSIC_MODE, mode);
    }

    public static void PurchaseRefillPlays()
    {
        // A free refill is used before any store purchase. The paid path plays the sound and
        // refills only when the purchase callback reports success.
        if (instance.livesManager.HasFreeRefills())
        {
            MusicManagerHelper.PlaySound(MusicManager.instance.refillLives);
            instance.livesManager.ConsumeFreeRefill();
        }
        else
        {
            PurchaseManager.PurchaseItem(IAPProductEnum.RefillPlays, (success) =>
            {
                if (success)
                {
                    MusicManagerHelper.PlaySound(MusicManager.instance.refillLives);
                    RefillPlays();
                }
            });
        }
    }

    public static void RefillPlays()
    {
        instance.livesManager.RefillLives();
    }

    public static bool IsUnlimitedPowerupsActivated()
    {
        return ExtendedPlayerPrefs.GetBool(IS_UNLIMITED_POWERUPS_ACTIVATED, false);
    }

    public static bool IsTimeModeOpened()
    {
        return ExtendedPlayerPrefs.GetBool(IS_TIME_ENABLED, false);
    }

    public static bool IsInfiniteLife()
    {
        return ExtendedPlayerPrefs.GetBool(IS_INFINITE_LIFE, false);
    }

    public static void ActivateInfinitePowerups()
    {
        // The guard makes activation one-time: prefs write, icon update, achievement and event all
        // happen only on the first call.
        if (!IsUnlimitedPowerupsActivated())
        {
            ExtendedPlayerPrefs.SetBool(IS_UNLIMITED_POWERUPS_ACTIVATED, true);
            PowerupManager.UpdateInfiniteIcons();
            AchievementManager.Get(AchievementManager.ActionEvents.Powerups777).Achieve();
            if (onInfinitePowerupsActivated != null)
            {
                onInfinitePowerupsActivated();
            }
        }
    }

    public static void OpenTimeMode()
    {
        // Fires onTimeEnabled only on the first unlock. LoadGame's purchase callback relies on
        // this to make the next check pass.
        if (!IsTimeModeOpened())
        {
            ExtendedPlayerPrefs.SetBool(IS_TIME_ENABLED, true);
            GameModeSelect.HidePrice();
            if (onTimeEnabled != null)
            {
                onTimeEnabled();
            }
        }
    }

    public static void GetInfiniteLife()
    {
        // Sets the flag and raises onInfiniteLife only once. UpdateLivesNotification stops
        // scheduling reminders afterwards.
        if (!IsInfiniteLife())
        {
            ExtendedPlayerPrefs.SetBool(IS_INFINITE_LIFE, true);
            if (onInfiniteLife != null)
            {
                onInfiniteLife();
            }
        }
    }

    void OnApplicationQuit()
    {
        UpdateLivesNotification();
    }

    void OnApplicationPause(bool paused)
    {
        // Unity calls this on both pause and resume, and the notification is rebuilt either way.
        UpdateLivesNotification();
    }

    void OnApplicationFocus(bool focus)
    {
        // Rescheduled only when focus is lost, so the reminder matches the lives state at that
        // moment.
        if (!focus)
        {
            UpdateLivesNotification();
        }
    }
}
