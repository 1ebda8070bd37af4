/*
 * Button that calls GameSceneManager.QuitGame when clicked.
 */
using UnityEngine;

public class QuitGameFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.QuitGame();
    }
}
