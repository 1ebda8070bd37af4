/*
 * A button whose click action replaces the current scene with SessionScene.
 */
using UnityEngine.SceneManagement;

public class SessionButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("SessionScene");
    }
}
