using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the power-up buttons of a game: the selected one, its hint, uses and cancelling.
/// </summary>
public class PowerupManager : MonoBehaviour
{
	public static PowerupManager instance;

	public Powerup current;
	public Text hint;

	void Awake()
	{
		instance = this;
	}

	public void Init() { } // placeholder: issue [powerups]
	public bool Cancel() { return false; } // placeholder: issue [powerups]
	public void Finish() { } // placeholder: issue [powerups]
	public void Hide() { } // placeholder: issue [powerups]
	public void Highlight(int index) { } // placeholder: issue [powerups]

	public static bool IsReady() { return false; } // placeholder: issue [powerups]
	public static void SetCurrent(Powerup powerup) { } // placeholder: issue [powerups]
	public static void RemovePowerup(Powerup powerup) { } // placeholder: issue [powerups]
	public static void AddUses(int powerup, int uses) { } // placeholder: issue [powerups]
	public static void UpdateInfiniteIcons() { } // placeholder: issue [powerups]
}
