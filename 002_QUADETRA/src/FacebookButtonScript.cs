using QUADETRA.QUADETRACockpit;

public class FacebookButtonScript : BaseInternetButtonScript
{
    public string message = string.Empty;

    protected override void ButtonClickAction()
    {
        // Overwrites the field, so variables are substituted only on the first post.
        message = CockpitPrefs.ReplaceMessageVars(message);
        FacebookManager.Post(message);
        
    }
}
