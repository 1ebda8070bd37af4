/*
 * Drives the loading screen. Cockpit.OnProgress updates a percent label and a status line, while
 * Cockpit.OnInitialized plays the canvas exit animation and loads MainMenuScene one second later.
 * Start attaches both handlers before reading Cockpit.Instance, so events raised while Cockpit
 * starts up are caught.
 */
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManagerScript : MonoBehaviour
{
    #region Members

    public GameObject LoadingCanvas;

    public GameObject ProgressPercentGameObject;
    public GameObject ProgressTextGameObject;

    private Cockpit cockpit;
    private Text progressPercent;
    private Text progressText;

    #endregion

    void Awake()
    {
        // Text components are cached in Awake, which runs before Start subscribes, so progress
        // updates never need to look them up.
        this.progressPercent = ProgressPercentGameObject.GetComponent<Text>();
        this.progressText = ProgressTextGameObject.GetComponent<Text>();
    }

    void Start()
    {
        Cockpit.OnInitialized += CockpitOnInitialized;
        Cockpit.OnProgress += CockpitOnProgress;
        cockpit = Cockpit.Instance;
    }

    void CockpitOnProgress(int progress, string text)
    {
        // A progress of 45 is shown as "45%".
        this.progressPercent.text = progress + "%";
        this.progressText.text = text;
    }

    void CockpitOnInitialized()
    {
        LoadingCanvas.GetComponent<Animator>().SetTrigger("ZubastikExit");
        // Invoke finds the method by this name string, so renaming LoadingFinished breaks the
        // delayed call; the one-second delay lets the exit animation play first.
        Invoke("LoadingFinished", 1f);
    }

    void LoadingFinished()
    {
        // The loading screen leaves the Cockpit events before it is destroyed with this load.
        Cockpit.OnInitialized -= CockpitOnInitialized;
        Cockpit.OnProgress -= CockpitOnProgress;
        SceneManager.LoadScene("MainMenuScene");
    }
}
