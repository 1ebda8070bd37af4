/*
 * Shows one achievement popup, with its fields filled through static calls that go to the single
 * instance stored in Awake. DisplayHint and DisplayShare differ only in whether the share button
 * is shown, and a click on the popup or a Hide call deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedAchievement : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so any static call made before an instance has woken throws a null reference.
    /// </summary>
    static SelectedAchievement instance;

    public Text title;
    public Text hint;
    public SpriteRenderer badge;
    public ShareImageButtonScript shareAchievementButton;
    public PartialScore partial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Hiding in Start, after Awake has stored the instance, keeps the popup invisible until
        // Display runs.
        gameObject.SetActive(false);
    }

    public static void DisplayHint(Sprite badge, string title, string hint, AchievementProgress progress, Texture2D shareImage)
    {
        instance.Display(badge, title, hint, progress, shareImage, false);
    }

    public static void DisplayShare(Sprite badge, string title, string hint, AchievementProgress progress, Texture2D shareImage)
    {
        instance.Display(badge, title, hint, progress, shareImage, true);
    }

    private void Display(Sprite badge, string title, string hint, AchievementProgress progress, Texture2D shareImage, bool share)
    {
        this.title.text = title;
        this.hint.text = hint;
        this.badge.sprite = badge;
        this.partial.Init(progress);
        this.shareAchievementButton.shareImage = shareImage;
        this.shareAchievementButton.gameObject.SetActive(share);
        // The share text is set even when the share button stays hidden.
        this.shareAchievementButton.shareText = "Achievement unlocked: " + title + "!\n#Enso by Bluefield Games";
        gameObject.SetActive(true);
    }

    public static bool IsActive()
    {
        // Is also false when a parent object is inactive, not only this one.
        return instance.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Unity sends this only when the object has a collider, so clicking anywhere on the popup
    /// plays the click sound and closes it.
    /// </summary>
    private void OnMouseDown()
    {
        MusicManagerHelper.PlaySound(MusicManager.instance.buttonClick);
        Hide();
    }

    public static void Hide()
    {
        instance.gameObject.SetActive(false);
    }
}
