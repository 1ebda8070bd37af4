using UnityEngine;
using UnityEngine.UI;
using QUADETRA.QUADETRACockpit;

/// <summary>
/// The "Loading" scene: loads the level tables and starts the Cockpit, then opens "Main".
/// </summary>
public class LoadingSequance : MonoBehaviour
{
	public static bool Initialized;

	public Text progressText;

	// The two level tables and the Cockpit.
	private int pending = 3;

	void Start()
	{
		DataManager.GetClassicReleaseManager(StepDone);
		DataManager.GetTimedReleaseManager(StepDone);

		// Handlers attach before Instance is touched so early progress and completion are not missed.
		Cockpit.OnProgress += CockpitOnProgress;
		Cockpit.OnInitialized += CockpitOnInitialized;
		Cockpit cockpit = Cockpit.Instance;
	}

	void CockpitOnProgress(int progress, string text)
	{
		if (progressText != null)
			progressText.text = progress + "% " + text;
	}

	void CockpitOnInitialized()
	{
		Cockpit.OnProgress -= CockpitOnProgress;
		Cockpit.OnInitialized -= CockpitOnInitialized;
		StepDone();
	}

	void StepDone()
	{
		if (--pending == 0)
		{
			Initialized = true;
			GameSceneManager.StartGame();
		}
	}
}
