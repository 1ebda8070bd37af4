/*
 * A button whose click action replaces the current scene with InfoScene.
 */
using UnityEngine.SceneManagement;

public class InfoButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("InfoScene");
    }
}
