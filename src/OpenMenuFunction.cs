/*
 * Button that loads the main menu through GameSceneManager when clicked.
 */
using UnityEngine;

public class OpenMenuFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.LoadMainMenu();
    }
}
