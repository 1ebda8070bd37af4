/*
 * A button whose click action replaces the current scene with PrefsScene.
 */
using UnityEngine.SceneManagement;

public class PrefsButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("PrefsScene");
    }
}
