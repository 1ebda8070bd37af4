/*
 * Button that restarts the game through GameSceneManager.RestartGame when clicked.
 */
using UnityEngine;

public class ReplayFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.RestartGame();
    }
}
