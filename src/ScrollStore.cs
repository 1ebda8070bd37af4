using UnityEngine;

/// <summary>
/// The in-game power-up store: the game itself is its home page, over which one power-up's page
/// (global::PowerupStore) opens. Its method PowerupStore hides the class of that name here, so write
/// global::PowerupStore for the class.
/// </summary>
public class ScrollStore : MonoBehaviour
{
	static ScrollStore instance;

	public global::PowerupStore page;
	int shown;

	void Awake()
	{
		instance = this;
	}

	public static bool IsHome()
	{
		return instance == null || !instance.page.gameObject.activeSelf;
	}

	public static void Back()
	{
		instance.page.gameObject.SetActive(false);
		PowerupManager.instance.Highlight(-1);
	}

	/// <summary>The reward of a finished video: one use of the power-up last shown.</summary>
	public static void AddOneUse()
	{
		instance.page.AddOneUse();
	}

	/// <summary>Buys the uses of the power-up shown.</summary>
	public static void PurchaseUses()
	{
		instance.page.PurchaseUses();
	}

	/// <summary>Grants a paid product's uses (a restored or just consumed purchase); buys nothing.</summary>
	public static void PurchaseUses(int powerup)
	{
		PowerupManager.AddUses(powerup, instance.page.uses[powerup]);
	}

	/// <summary>Opens (or switches to) that power-up's page.</summary>
	public static void PowerupStore(int powerup)
	{
		PowerupManager.instance.Cancel();
		instance.shown = powerup;
		instance.page.gameObject.SetActive(true);
		instance.page.SetPowerup(powerup);
	}

	public static void UpdateButtons()
	{
		if (!IsHome())
			instance.page.UpdateButtons(instance.shown);
	}
}
