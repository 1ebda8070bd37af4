using UnityEngine;
using QUADETRA.QUADETRAExtendedPlayerPrefs;

/// <summary>
/// The scripted tutorial: a known ring where each step frees one orb and accepts only its one jump.
/// Its method WelcomeAnimation hides the class of that name here, so write global::WelcomeAnimation for the class.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public const string DONE_KEY = "tutorial_done";

	public bool active;
	public bool firstLunch;
	public GameObject skipButton;
	public TutorialStep counter;
	public global::WelcomeAnimation welcome;
	public GameObject[] hideDuringTutorial;

	// The first round's colour per slot, then the colours that refill the ring after each clear.
	// Each step's orb: its first slot, its number, whether it jumps back, and its hint.
	static readonly int[] ring = { 1, 2, 2, 4, 2, 3, 1, 3, 1, 1, 0, 3 }, refill = { 2, 4, 0, 2, 3, 3, 3, 2, 2 };
	static readonly int[] slots = { 6, 4, 11 }, numbers = { 2, 3, 4 };
	static readonly bool[] back = { false, true, false };
	static readonly string[] hints = {
		"Drag the 2 two places on: three of a colour in a row clear.",
		"Orbs jump both ways: drag the 3 back to make a row.",
		"Drag the 4 to make the last row."
	};

	Marble[] movers = new Marble[slots.Length];
	Marble mover;
	int step;
	int removing;

	/// <summary>True until the tutorial has been played through once.</summary>
	public static bool ActiveTutorial()
	{
		return !ExtendedPlayerPrefs.GetBool(DONE_KEY, false);
	}

	void Awake()
	{
		active = firstLunch = ActiveTutorial();
	}

	// A new game: the tutorial's own counter and hint replace the best score and the restart button.
	public void Init()
	{
		skipButton.SetActive(active && !firstLunch);
		if (!active)
			return;
		step = 0;
		welcome.Hide();
		foreach (GameObject go in hideDuringTutorial)
			go.SetActive(false);
		counter.Show();
	}

	// Frees the next step's orb; the others stay gray and disabled.
	public void TutorialNext()
	{
		mover = movers[step];
		step++;
		counter.UpdateStep(step, movers.Length);
		foreach (Marble m in GameManager.instance.innerRing)
			m.gray.enabled = m != mover;
		mover.disabled = false;
		mover.PlayHintAnimation();
		Hint(hints[step - 1]);
	}

	public void TutorialMarble(int round, Marble marble, int place)
	{
		if (round > 0)
		{
			marble.Init(refill[round - 1], 0, place);
			return;
		}
		int s = System.Array.IndexOf(slots, place);
		marble.Init(ring[place], s < 0 ? 0 : numbers[s], place);
		if (s >= 0)
			movers[s] = marble;
	}

	public bool DraggingValid()
	{
		return !active || mover != null;
	}

	public bool TutorialValidate(int target)
	{
		return !active || mover != null && target == mover.GetTargets()[back[step - 1] ? 1 : 0];
	}

	public void TutorialSuccess()
	{
		if (active)
		{
			mover = null;
			PowerupManager.instance.hint.enabled = false;
		}
	}

	// A wrong move: the step stays, its orb shines again and the hint says why.
	public void TutorialFail()
	{
		Hint("Not there: drop it on the other circle.");
		if (mover != null)
			mover.PlayHintAnimation();
	}

	// The last row is cleared: stored as done, and every orb goes; the last one gone calls WelcomeAnimation.
	public void TutorialEnd()
	{
		if (firstLunch)
		{
			ExtendedPlayerPrefs.SetBool(DONE_KEY, true);
			ExtendedPlayerPrefs.Flush();
		}
		counter.Hide();
		PowerupManager.instance.hint.enabled = false;
		removing = GameManager.instance.innerRing.Length;
		foreach (Marble m in GameManager.instance.innerRing)
		{
			m.completeRemove = true;
			m.PlayRemovalAnimation();
		}
	}

	public void WelcomeAnimation()
	{
		if (--removing > 0)
			return;
		welcome.gameObject.SetActive(true);
		welcome.PlayAnimation(firstLunch);
	}

	// Leaves the tutorial: what it hid comes back and the orbs are whole again for the next game.
	public void Release()
	{
		active = false;
		GameManager.instance.StopAllCoroutines();
		GameManager.instance.CancelInvoke();
		skipButton.SetActive(false);
		welcome.gameObject.SetActive(false);
		counter.Hide();
		PowerupManager.instance.hint.enabled = false;
		foreach (GameObject go in hideDuringTutorial)
			go.SetActive(true);
		foreach (Marble m in GameManager.instance.innerRing)
			if (m != null)
				m.shadow.enabled = m.brightSpot.enabled = m.animationLayer.enabled = true;
	}

	void Hint(string text)
	{
		PowerupManager.instance.hint.enabled = true;
		PowerupManager.instance.hint.text = text;
	}
}
