/*
 * Fills its Text once at Start, leaving it empty unless CockpitPrefs.AdsFree is true.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class AdsFreeLabelScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = CockpitPrefs.AdsFree ? "Ads Free :)" : string.Empty;
    }
}
