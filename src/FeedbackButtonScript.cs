/*
 * Opens the device's mail client with a prefilled mailto link built from the Inspector fields,
 * after first calling Cockpit.WillLeaveForActions.
 */
using System;
using QUADETRA.QUADETRACockpit;
using UnityEngine;

public class FeedbackButtonScript : BaseInternetButtonScript
{
    #region Members

    public string EmailTo = "feedback@brightleaf.example";
    public string Subject = "[GameName] - Feedback to Brightleaf Games";
    public string Body;

    #endregion

    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();
        // EscapeDataString percent-encodes the subject and body so spaces and & cannot split the
        // query; for example, "A & B" becomes "A%20%26%20B". EmailTo is inserted without escaping.
        string subject = EscapeString(Subject);
        string body = EscapeString(Body);
        Application.OpenURL("mailto:" + EmailTo + "?subject=" + subject + "&body=" + body);
    }

    string EscapeString(string value)
    {
        return Uri.EscapeDataString(value);
    }
}
