/*
 * Debug button that wipes saved data. A click deletes all ExtendedPlayerPrefs data, resets Game
 * Center achievements and starts a coroutine that requests url, then puts the response texture on
 * this object's renderer.
 */
using System.Collections;
using System.Collections.Generic;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class TestClearDataFunction : BaseButtonScript
{
    public string url = "https://www.googleapis.com/games/v1management/achievements/reset";

    private void Start()
    {
        Debug.LogWarning(gameObject.name + " HAVE TEST FUNCTIONALITY (Clear Data) - PLEASE REMOVE!");
    }

    protected override void ButtonClickAction()
    {
        ExtendedPlayerPrefs.DeleteAll();
        GameCenterPlatform.ResetAllAchievements(null);
        StartCoroutine(ResetAchievements());
        Debug.LogError(new System.NotImplementedException().Message);
    }

    private IEnumerator ResetAchievements()
    {
        WWW www = new WWW(url);
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return www;
        Renderer renderer = GetComponent<Renderer>();
        renderer.material.mainTexture = www.texture;
    }
}
