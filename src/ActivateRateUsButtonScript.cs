/*
 * A button whose click action calls RateUs.Activate and does nothing else.
 */
using QUADETRA.QUADETRACockpit;

public class ActivateRateUsButtonScript : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        RateUs.Activate();
    }
}
