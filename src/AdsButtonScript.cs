/*
 * A button whose click action replaces the current scene with AdsScene.
 */
using UnityEngine.SceneManagement;

public class AdsButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("AdsScene");
    }
}
