using UnityEngine;

/// <summary>
/// The in-game power-up store: a home page and one page per power-up (global::PowerupStore).
/// Its method PowerupStore hides the class of that name here, so write global::PowerupStore for the class.
/// </summary>
public class ScrollStore : MonoBehaviour
{
	public static bool IsHome() { return true; } // placeholder: issue [powerups] (no page is ever open)
	public static void Back() { } // placeholder: issue [powerups]
	public static void AddOneUse() { } // placeholder: issue [powerups]
	public static void PurchaseUses() { } // placeholder: issue [powerups]
	public static void PurchaseUses(int powerup) { } // placeholder: issue [powerups]
	public static void PowerupStore(int powerup) { } // placeholder: issue [powerups]
}
