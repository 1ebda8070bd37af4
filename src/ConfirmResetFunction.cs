/*
 * Confirms a manual reset: logs an analytics event for it, then shows the game-over screen.
 */
using UnityEngine;

public class ConfirmResetFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        Prime31.FlurryAnalytics.logEvent("Game Over: Manual");
        GameSceneManager.ShowGameOver();
    }
}
