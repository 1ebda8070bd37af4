/*
 * Toggle button for the gyro: its state comes from GyroRotate, and each click flips it and passes
 * the returned state to listeners.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;

public class ToggleGyroScript : BaseToggleButtonScript
{
    public override bool GetState()
    {
        return GyroRotate.GetState();
    }

    protected override void ButtonClickAction()
    {
        ToggleEvent(GyroRotate.ToggleGyro());
    }
}
