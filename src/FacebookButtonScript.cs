/*
 * Posts message through FacebookManager on each click, after CockpitPrefs replaces its variables.
 */
using QUADETRA.QUADETRACockpit;

public class FacebookButtonScript : BaseInternetButtonScript
{
    public string message = string.Empty;

    protected override void ButtonClickAction()
    {
        FacebookManager.Post(CockpitPrefs.ReplaceMessageVars(message));
        
    }
}
