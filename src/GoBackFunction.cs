/*
 * Button that calls GameSceneManager.LoadBack when clicked.
 */
using UnityEngine;

public class GoBackFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.LoadBack();
    }
}
