using UnityEngine;

/// <summary>
/// The scripted tutorial. Its method WelcomeAnimation hides the class of that name here, so write
/// global::WelcomeAnimation for the class.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public bool active;
	public bool firstLunch;
	public GameObject skipButton;

	public static bool ActiveTutorial() { return false; } // placeholder: issue [tutorial]

	public void Init() { } // placeholder: issue [tutorial]
	public void TutorialNext() { } // placeholder: issue [tutorial]
	public void TutorialEnd() { } // placeholder: issue [tutorial]
	public void Release() { } // placeholder: issue [tutorial]
	public void TutorialMarble(int round, Marble marble, int place) { } // placeholder: issue [tutorial]
	public bool TutorialValidate(int target) { return true; } // placeholder: issue [tutorial] (no step: any move is valid)
	public void TutorialSuccess() { } // placeholder: issue [tutorial]
	public void TutorialFail() { } // placeholder: issue [tutorial]
	public bool DraggingValid() { return true; } // placeholder: issue [tutorial] (no step: any drag is valid)
	public void WelcomeAnimation() { } // placeholder: issue [tutorial]
}
