/*
 * Base for two-state buttons: subclasses report their state through GetState and pass each new
 * state to OnToggleEvent listeners through ToggleEvent.
 */
using System;

public abstract class BaseToggleButtonScript : BaseButtonScript
{
    public event Action<bool> OnToggleEvent;

    protected void ToggleEvent(bool toggled)
    {
        if (OnToggleEvent != null)
        {
            OnToggleEvent.Invoke(toggled);
        }
    }

    public abstract bool GetState();
}
