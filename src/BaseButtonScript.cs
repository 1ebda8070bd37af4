/*
 * Debounced button base: a click runs the subclass's ButtonClickAction and then the click sound,
 * and further clicks are ignored until EnableClicking clears Clicked after EnableClickingBuffer
 * seconds.
 */
using UnityEngine;
using System.Collections;
using QUADETRA.QUADETRAUtils;

public class BaseButtonScript : MonoBehaviour
{
    protected bool Clicked = false;
    protected float EnableClickingBuffer = 0.35f;

    /// <summary>
    /// Unity stops coroutines when an object is disabled, so without this reset a button hidden
    /// during the buffer would stay locked.
    /// </summary>
    void OnEnable()
    {
        Clicked = false;
    }

    public virtual void ButtonClicked()
    {
        if (Clicked)
        {
            return;
        }

        Clicked = true;
        StartCoroutine(EnableClicking());

        ButtonClickAction();

        MusicManagerHelper.PlaySound(MusicManager.instance.buttonClick);
    }

    protected IEnumerator EnableClicking()
    {
        yield return StartCoroutine(Utils.WaitForRealSeconds(EnableClickingBuffer));

        Clicked = false;
    }

    protected virtual void ButtonClickAction()
    {
    }
}
