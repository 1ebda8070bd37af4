/*
 * A button whose click action replaces the current scene with RateUsScene.
 */
using UnityEngine.SceneManagement;

public class RateUsButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("RateUsScene");
    }
}
