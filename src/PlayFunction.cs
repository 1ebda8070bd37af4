/*
 * Button that loads the game scene through GameSceneManager.LoadGame when clicked.
 */
using UnityEngine;

public class PlayFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.LoadGame();
    }
}
