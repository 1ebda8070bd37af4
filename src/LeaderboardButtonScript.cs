/*
 * A button that needs the network: it calls Cockpit.WillLeaveForActions, then shows the all-time
 * leaderboard through the GameServices singleton using the Inspector's Android leaderboard.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine.SocialPlatforms;

public class LeaderboardButtonScript : BaseInternetButtonScript
{
    #region Members

    public AndroidLeaderboards AndroidLeaderboard;
    public iOSLeaderboards iosLeaderboard;

    #endregion

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled button off this
        // static event.
        GameServices.BackFromAuthentication += BackFromAuthentication;
    }

    void OnDisable()
    {
        GameServices.BackFromAuthentication -= BackFromAuthentication;
    }

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();
        GameServices gameServices = Singleton<GameServices>.Instance;
        gameServices.ShowLeaderboard(AndroidLeaderboard, TimeScope.AllTime);
    }

    void BackFromAuthentication()
    {
        // Only a button whose Clicked flag is still set repeats the leave call; other enabled
        // instances ignore the event.
        if (Clicked) Cockpit.WillLeaveForActions();
    }
}
