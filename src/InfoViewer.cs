/*
 * Fills three text fields with the Game, Device and User details once each object reports that it
 * is initialized. For each type, Start attaches a handler to SyncObject<T>.OnInitialized before
 * reading Instance, so a raise that happens during that read is caught. Each handler detaches
 * itself and then writes the trimmed ToString of its instance.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine;
using UnityEngine.UI;

public class InfoViewer : MonoBehaviour
{
    #region Members

    public GameObject GameText;
    public GameObject DeviceText;
    public GameObject UserText;

    #endregion

    void Start()
    {
        SyncObject<Game>.OnInitialized += GameOnInitialized;
        Game game = SyncObject<Game>.Instance;

        SyncObject<Device>.OnInitialized += DeviceOnInitialized;
        Device device = SyncObject<Device>.Instance;

        SyncObject<User>.OnInitialized += UserOnInitialized;
        User user = SyncObject<User>.Instance;
    }

    void GameOnInitialized()
    {
        SyncObject<Game>.OnInitialized -= GameOnInitialized;
        GameText.GetComponent<Text>().text = ParseInfoText(SyncObject<Game>.Instance.ToString());
    }

    void DeviceOnInitialized()
    {
        SyncObject<Device>.OnInitialized -= DeviceOnInitialized;
        DeviceText.GetComponent<Text>().text = ParseInfoText(SyncObject<Device>.Instance.ToString());
    }

    void UserOnInitialized()
    {
        SyncObject<User>.OnInitialized -= UserOnInitialized;
        UserText.GetComponent<Text>().text = ParseInfoText(SyncObject<User>.Instance.ToString());
    }

    string ParseInfoText(string text)
    {
        // Drops everything up to the first colon and removes every ']'; for example, "[Game:
        // id=3]" becomes "id=3". With no colon, IndexOf returns -1, so the whole string is kept.
        return text.Substring(text.IndexOf(":") + 1).Trim().Replace("]", string.Empty);
    }
}
