/*
 * Loads MainMenuScene on click, and also whenever Escape is pressed, which is checked each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) ButtonClickAction();
    }
}
