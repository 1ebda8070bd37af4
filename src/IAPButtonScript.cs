/*
 * A button whose click action replaces the current scene with IAPScene.
 */
using UnityEngine.SceneManagement;

public class IAPButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("IAPScene");
    }
}
