using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's out-of-lives popup: play when lives are back, else the refill (free or paid) and, when one
/// is loaded, a rewarded video for an extra life.
/// </summary>
public class NoLifePopup : MonoBehaviour
{
	public GameObject playButton;		//Shown when have plays
	public GameObject refillButton;
	public Text refillTitle;			//"Refill lives: FREE" or "Refill lives: $0.99"
	public GameObject videoButton;

	public void Show(bool canPlay, bool hasFreeLives, bool canRewardWithVideo)
	{
		videoButton.SetActive(canRewardWithVideo);
		HavePlays(canPlay, hasFreeLives);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	//Called from GameSceneManager when lives come back, are refilled or an extra life is added
	public void HavePlays(bool havePlays, bool freeRefill)
	{
		playButton.SetActive(havePlays);
		refillButton.SetActive(!havePlays);
		refillTitle.gameObject.SetActive(!havePlays);
		if (havePlays)
			videoButton.SetActive(false);
		refillTitle.text = freeRefill ? "Refill lives: FREE" : "Refill lives: $0.99";
	}
}
