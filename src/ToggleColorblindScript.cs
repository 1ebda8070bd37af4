/*
 * Toggle button for colorblind mode: its state comes from GameManager, and each click flips the
 * mode and passes the returned state to listeners.
 */
using UnityEngine;
public class ToggleColorblindScript : BaseToggleButtonScript
{
    public override bool GetState()
    {
        return GameManager.GetColorblindState();
    }

    protected override void ButtonClickAction()
    {
        ToggleEvent(GameManager.ToggleColorblindMode());
    }
}
