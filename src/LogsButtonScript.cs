/*
 * A button whose click action replaces the current scene with LogsScene.
 */
using UnityEngine.SceneManagement;

public class LogsButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("LogsScene");
    }
}
