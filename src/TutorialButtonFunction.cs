/*
 * Replays the tutorial: it flags a restart, turns the tutorial on with firstLunch cleared, resets
 * the menu position, selects classic mode and loads the game.
 */
using UnityEngine;

public class TutorialButtonFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameManager.restart = true;
        GameManager.instance.tutorial.active = true;
        GameManager.instance.tutorial.firstLunch = false;
        MenuManager.ResetPosition();
        GameModeSelect.SetClassic();
        GameSceneManager.LoadGame();
    }
}
