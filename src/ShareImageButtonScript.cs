/*
 * Share button: Start attaches the ImageSharing component that ButtonClickAction later fetches, so
 * a click must come after Start. Cockpit message variables in shareText are replaced before the
 * text, image and link are handed over.
 */
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAImageShare;

public class ShareImageButtonScript : BaseInternetButtonScript
{
    const string url = "http://links.example/Ensoa";
    public string shareText = "#[Game Name] by Brightleaf Studio";

    public Texture2D shareImage;

    void Start()
    {
        gameObject.AddComponent<ImageSharing>();
    }

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();

        // replace global var with cockpit values
        GetComponent<ImageSharing>().OnShareTextWithImage(shareImage, CockpitPrefs.ReplaceMessageVars(shareText), url);
    }

}
