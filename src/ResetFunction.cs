/*
 * Button that asks GameSceneManager to show the restart dialog when clicked.
 */
using UnityEngine;

public class ResetFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.ShowRestartDialog();
    }
}
