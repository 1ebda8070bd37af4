using UnityEngine;

/// <summary>
/// The best-score label of the current mode.
/// </summary>
public class BestScore : MonoBehaviour
{
	public void Init(int best) { } // placeholder: issue [round]
	public void Hide() { } // placeholder: issue [round]
}
