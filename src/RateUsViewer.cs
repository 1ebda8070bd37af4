/*
 * Shows two CockpitPrefs values, RateUsAlreadyRatedOrDeclined and RateUsCounter, rewriting both
 * labels every frame so changes made elsewhere appear at once. The Text components are looked up
 * once in Start, which Unity runs before the first Update.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class RateUsViewer : MonoBehaviour
{
    #region Members

    public GameObject AlreadyRatedOrDeclinedText;
    public GameObject CounterText;

    private Text AlreadyRatedOrDeclined;
    private Text Counter;

    #endregion

    void Start()
    {
        AlreadyRatedOrDeclined = AlreadyRatedOrDeclinedText.GetComponent<Text>();
        Counter = CounterText.GetComponent<Text>();
    }

    void Update()
    {
        AlreadyRatedOrDeclined.text = CockpitPrefs.RateUsAlreadyRatedOrDeclined.ToString();
        Counter.text = CockpitPrefs.RateUsCounter.ToString();
    }
}
