using UnityEngine;

/// <summary>
/// The menu's out-of-lives popup.
/// </summary>
public class NoLifePopup : MonoBehaviour
{
	public void Show(bool canPlay, bool hasFreeLives, bool canRewardWithVideo)
	{
		gameObject.SetActive(true); // placeholder: issue [lives]
	}

	public void Hide()
	{
		gameObject.SetActive(false); // placeholder: issue [lives]
	}

	public void HavePlays(bool havePlays, bool freeRefill) { } // placeholder: issue [lives]
}
