using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QUADETRA.QUADETRAExtendedPlayerPrefs;

/// <summary>
/// Owns the power-up buttons of a game: the selected one, its hint, uses and cancelling.
/// The buttons' order is their id: 0 new numbers, 1 marble blaster, 2 colour crush (the store's products).
/// </summary>
public class PowerupManager : MonoBehaviour
{
	const string USES_KEY = "powerup_uses_";

	public static PowerupManager instance;

	public Powerup[] powerups;
	public Powerup current;
	public Text hint;

	void Awake()
	{
		instance = this;
		// Stored uses replace the scene's starting counts, so they survive a restart.
		for (int i = 0; i < powerups.Length; i++)
			powerups[i].usesTotal = ExtendedPlayerPrefs.GetInt(USES_KEY + i, powerups[i].usesTotal);
	}

	public void Init()
	{
		for (int i = 0; i < powerups.Length; i++)
			powerups[i].Init(i);
	}

	/// <summary>Deselects the current power-up; false when none was selected.</summary>
	public bool Cancel()
	{
		if (current == null)
			return false;
		current.Cancel();
		current = null;
		GameManager gm = GameManager.instance;
		gm.selectionModeNumbers = gm.selectionModeMarble = gm.selectionModeColor = false;
		hint.enabled = false;
		return true;
	}

	/// <summary>The current power-up was applied: spends its use and stores what is left.</summary>
	public void Finish()
	{
		Powerup p = current;
		current = null;
		hint.enabled = false;
		p.Finish();
		Save(System.Array.IndexOf(powerups, p));
	}

	/// <summary>The game is over: nothing to select, and the store closes.</summary>
	public void Hide()
	{
		Cancel();
		foreach (Powerup p in powerups)
			p.gameObject.SetActive(false);
		if (!ScrollStore.IsHome())
			ScrollStore.Back();
	}

	/// <summary>Enlarges the store's side icon of that power-up and resets the others (-1: none).</summary>
	public void Highlight(int index)
	{
		for (int i = 0; i < powerups.Length; i++)
			powerups[i].shopNum.transform.parent.DOScale(i == index ? 1.25f : 1f, .2f);
	}

	// Bound to each Powerup.power in the scene: the mode the next orb tap applies.
	public void NewNumbers() { GameManager.instance.selectionModeNumbers = true; ShowHint(); }
	public void BlastMarble() { GameManager.instance.selectionModeMarble = true; ShowHint(); }
	public void CrushColor() { GameManager.instance.selectionModeColor = true; ShowHint(); }

	void ShowHint()
	{
		hint.text = current.hint;
		hint.enabled = true;
	}

	void Save(int i)
	{
		ExtendedPlayerPrefs.SetInt(USES_KEY + i, powerups[i].usesTotal);
		ExtendedPlayerPrefs.Flush();
	}

	public static bool IsReady()
	{
		return instance.current == null;
	}

	public static void SetCurrent(Powerup powerup)
	{
		instance.current = powerup;
	}

	/// <summary>Its uses for this game are spent: the button leaves the bar until the next game.</summary>
	public static void RemovePowerup(Powerup powerup)
	{
		powerup.gameObject.SetActive(false);
	}

	public static void AddUses(int powerup, int uses)
	{
		Powerup p = instance.powerups[powerup];
		p.SetLeftUses(p.usesTotal + uses);
		instance.Save(powerup);
	}

	public static void UpdateInfiniteIcons()
	{
		if (instance == null)
			return;
		foreach (Powerup p in instance.powerups)
			p.UpdateInfiniteIcon();
		ScrollStore.UpdateButtons();
	}
}
