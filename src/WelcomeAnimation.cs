/*
 * On a first launch, plays the intro: the words appear one after another, the logo fades in, then
 * the tap prompt, and only then is the collider enabled so a tap can start the game. Other
 * launches skip the intro, hide it and load the main menu. Hide turns off the collider and every
 * intro sprite and reactivates the objects the intro deactivated. The completion callback enables
 * box, which only Hide assigns, so Hide must have run before that sequence ends.
 */
using DG.Tweening;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class WelcomeAnimation : MonoBehaviour
{
    public SpriteRenderer[] firstWords;
    public SpriteRenderer[] logo;
    public SpriteRenderer tap;
    public SpriteRenderer tapBackground;
    public GameObject[] hideForAnimation;

    Collider2D box;

    public void Hide()
    {
        box = GetComponent<Collider2D>();
        box.enabled = false;
        for (int i = 0; i < firstWords.Length; i++)
            firstWords[i].enabled = false;
        for (int i = 0; i < logo.Length; i++)
            logo[i].enabled = false;
        for (int i = 0; i < hideForAnimation.Length; i++)
            hideForAnimation[i].SetActive(true);
        tap.enabled = false;
        tapBackground.enabled = false;
    }

    private void OnMouseDown()
    {
        GameManager.instance.tutorial.Release();
        // Hide disables the collider again, so a second tap cannot load the game twice.
        Hide();
        GameSceneManager.LoadGame();
    }

    public void PlayAnimation(bool firstLunch)
    {
        if (firstLunch)
        {
            for (int i = 0; i < hideForAnimation.Length; i++)
                hideForAnimation[i].SetActive(false);
            Sequence mySequence = DOTween.Sequence();
            for (int i = 0; i < firstWords.Length; i++)
            {
                SpriteRenderer sprite = firstWords[i];
                sprite.color = new Color(1, 1, 1, 0);
                sprite.transform.localScale = Vector2.zero;
                sprite.enabled = true;
                mySequence.Append(sprite.DOFade(1, 0.6f));
                // Each word scales up over 1.8 seconds, three times its 0.6-second fade-in, so its
                // growth continues through its 0.3-second fade-out and into the next word's
                // fade-in.
                mySequence.Join(sprite.transform.DOScale(1, 0.6f + 0.6f + 0.6f));
                mySequence.Append(sprite.DOFade(0, 0.30f));
            }

            for (int i = 0; i < logo.Length; i++)
            {
                SpriteRenderer sprite = logo[i];
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
                sprite.enabled = true;
                // The first logo sprite's half fade runs alongside the last appended step, the
                // final word's fade-out, and each later sprite's half fade runs alongside the
                // previous sprite's fade to full.
                mySequence.Join(sprite.DOFade(0.5f, 0.6f));
                mySequence.Append(sprite.DOFade(1f, 0.6f));
            }

            tap.color = new Color(1, 1, 1, 0);
            tap.enabled = true;
            mySequence.Append(tap.DOFade(1f, 0.6f));

            mySequence.OnComplete(() =>
            {
                Cockpit.WillLeaveForActions();
                Singleton<GameServices>.Instance.Authenticate(null);
                GameServices.BackFromAuthentication += AchievementManager.AchievementStatus;
                box.enabled = true;
                tapBackground.color = new Color(1, 1, 1, 0);
                tapBackground.enabled = true;
                // Loops between transparent and opaque every 0.6 seconds, back and forth, until
                // the tween is killed.
                tapBackground.DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo);
            });
        }
        else
        {
            GameManager.instance.tutorial.Release();
            Hide();
            GameSceneManager.LoadMainMenu();
        }
    }
}
