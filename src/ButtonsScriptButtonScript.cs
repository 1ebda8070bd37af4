/*
 * A button whose click action replaces the current scene with ButtonsScriptsScene.
 */
using UnityEngine.SceneManagement;

public class ButtonsScriptButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("ButtonsScriptsScene");
    }
}
