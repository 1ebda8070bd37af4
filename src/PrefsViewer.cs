/*
 * Fills a UI Text once at Start with every stored extended preference, one "key = value" line
 * each, or "Empty" when none exist.
 */
using System.Collections;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using UnityEngine.UI;

public class PrefsViewer : MonoBehaviour
{
    public GameObject PrefsText;

    void Start()
    {
        PrefsText.GetComponent<Text>().text = GetAllPrefs();
    }

    string GetAllPrefs()
    {
        string allPrefs = string.Empty;

        Hashtable prefs = ExtendedPlayerPrefs.GetAll();
        // Shows "Empty" rather than a blank panel when no preferences are stored.
        if (prefs.Count == 0)
        {
            allPrefs = "Empty";
        }
        else
        {
            foreach (DictionaryEntry dictionaryEntry in prefs)
            {
                // Lines follow Hashtable enumeration order, which is unspecified, and every line
                // ends with a newline, the last included.
                allPrefs += dictionaryEntry.Key + " = " + dictionaryEntry.Value + "\n";
            }
        }

        return allPrefs;
    }
}
