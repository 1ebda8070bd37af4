/*
 * Copies ten Session statistics into text fields once, at Start, using each value's default
 * ToString. The labels are never refreshed afterward, so CurrentSessionTime keeps showing the
 * value from when the scene started.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class SessionViewer : MonoBehaviour
{
    #region Members

    public GameObject CurrentSessionStartTimeText;
    public GameObject CurrentSessionTimeText;
    public GameObject LastSessionStartTimeText;
    public GameObject LastSessionEndTimeText;
    public GameObject LastSessionTimeText;
    public GameObject LastPauseTimeText;
    public GameObject LastResumeTimeText;
    public GameObject SecondsBetweenLastSessionsText;
    public GameObject TotalTimePlayedText;
    public GameObject TotalSessionsPlayedText;

    #endregion

    void Start()
    {
        // Session.Instance is read once, and all ten values come from that one object.
        Session session = Session.Instance;
        // Each GameObject needs a Text component; if GetComponent returns null, setting text
        // throws NullReferenceException and Start stops at that label.
        CurrentSessionStartTimeText.GetComponent<Text>().text = session.CurrentSessionStartTime.ToString();
        CurrentSessionTimeText.GetComponent<Text>().text = session.CurrentSessionTime.ToString();
        LastSessionStartTimeText.GetComponent<Text>().text = session.LastSessionStartTime.ToString();
        LastSessionEndTimeText.GetComponent<Text>().text = session.LastSessionEndTime.ToString();
        LastSessionTimeText.GetComponent<Text>().text = session.LastSessionTime.ToString();
        LastPauseTimeText.GetComponent<Text>().text = session.LastPauseTime.ToString();
        LastResumeTimeText.GetComponent<Text>().text = session.LastResumeTime.ToString();
        SecondsBetweenLastSessionsText.GetComponent<Text>().text = session.SecondsBetweenLastSessions.ToString();
        TotalTimePlayedText.GetComponent<Text>().text = session.TotalTimePlayed.ToString();
        TotalSessionsPlayedText.GetComponent<Text>().text = session.TotalSessionsPlayed.ToString();
    }
}
