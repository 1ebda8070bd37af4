using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The best-score label of the current mode.
/// </summary>
[RequireComponent(typeof(Text))]
public class BestScore : MonoBehaviour
{
	public void Init(int best)
	{
		GetComponent<Text>().text = "BEST " + best;
		gameObject.SetActive(true);
	}

	// Hidden for the rest of the game once the new-best animation has played.
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
