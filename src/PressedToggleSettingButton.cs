/*
 * Shows one of four sprites on a toggle button, picked by whether the setting is on and whether
 * the pointer is holding the button. Start reads the current state from the toggle script and
 * subscribes to its toggle event, so state changes after each click update the sprite. Mouse down
 * and up change only the pressed half, and the toggle part stays as the event last set it.
 */
using UnityEngine;

[RequireComponent(typeof(BaseToggleButtonScript))]
public class PressedToggleSettingButton : MonoBehaviour
{
    public SpriteRenderer innerButton;
    public Sprite buttonOnPressed;
    public Sprite buttonOffPressed;
    public Sprite buttonOnReleased;
    public Sprite buttonOffReleased;
    private bool toggle = false;
    private bool pressed = false;


    // Use this for initialization
    private void Start()
    {
        BaseToggleButtonScript scriptToggle = GetComponent<BaseToggleButtonScript>();
        UpdateToggle(scriptToggle.GetState());
        scriptToggle.OnToggleEvent += UpdateToggle;
        pressed = false;
    }

    /// <summary>
    /// Example: toggle on and pressed gives buttonOnPressed, while toggle off and released gives
    /// buttonOffReleased.
    /// </summary>
    private void UpdateSprite()
    {
        if (toggle)
        {
            if (pressed)
            {
                innerButton.sprite = buttonOnPressed;
            }
            else
            {
                innerButton.sprite = buttonOnReleased;
            }
        }
        else
        {
            if (pressed)
            {
                innerButton.sprite = buttonOffPressed;
            }
            else
            {
                innerButton.sprite = buttonOffReleased;
            }
        }
    }

    private void UpdateToggle(bool toggled)
    {
        toggle = toggled;
        UpdateSprite();
    }

    private void OnMouseDown()
    {
        pressed = true;
        UpdateSprite();
    }

    private void OnMouseUp()
    {
        pressed = false;
        UpdateSprite();
    }

    private void OnMouseUpAsButton()
    {
        GetComponent<BaseToggleButtonScript>().ButtonClicked();
    }
}
