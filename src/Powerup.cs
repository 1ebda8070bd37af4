/*
 * Drives one powerup button, which shows its remaining uses (as 0 to 99) or an infinity icon when
 * unlimited powerups are active. A press either toggles the powerup through PowerupManager and
 * invokes power, or opens the store when no uses remain or the store isn't home. Finish spends one
 * use, and after usesPerGame uses in a game the powerup is removed.
 */
using UnityEngine;
using UnityEngine.Events;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine.UI;

public class Powerup : MonoBehaviour 
{

	public Sprite defaultSprite;
	public Sprite pressedSprite;
	public SpriteRenderer icon;
	public UnityEvent power;
	public int usesPerGame;
	public int usesTotal;
	public string hint;
	public Text num;
	public Text shopNum;
	public SpriteRenderer infinity;
	public SpriteRenderer shopInfinity;
	public int id;

	private int usedInGame = 0;

	/// <summary>
	/// With unlimited active, a count below 1 reads as 1, so the button stays usable; the stored
	/// field is unchanged.
	/// </summary>
	public int UsesTotal
	{
		get
		{
			if (usesTotal < 1 && GameSceneManager.IsUnlimitedPowerupsActivated ()) {
				return 1;
			}
			return usesTotal;
		}
		set
		{
			usesTotal = value;
		}
	}

	public void Init (int id)
	{
		this.id = id;
		if (power == null) {
			power = new UnityEvent ();
		}
		// Powerup buttons are hidden during the tutorial.
		gameObject.SetActive (! GameManager.instance.tutorial.active);
		num.text = Mathf.Clamp(UsesTotal, 0, 99).ToString();
		this.shopNum.text = num.text;
		UpdateInfiniteIcon ();
		usedInGame = 0;
	}

	public void UpdateInfiniteIcon()
	{
		bool unlimited = GameSceneManager.IsUnlimitedPowerupsActivated ();
		infinity.gameObject.SetActive (unlimited);
		shopInfinity.gameObject.SetActive (unlimited);
		num.gameObject.SetActive (!unlimited);
		shopNum.gameObject.SetActive (!unlimited);
	}

	public void SetLeftUses(int total)
	{
		UsesTotal = total;
		num.text = Mathf.Clamp(UsesTotal, 0, 99).ToString();
		this.shopNum.text = num.text;
		UpdateInfiniteIcon ();
	}

	void OnMouseDown ()
	{
		MusicManagerHelper.PlaySound (MusicManager.instance.buttonClick);
		if (UsesTotal > 0 && ScrollStore.IsHome())
		{
			if (!GameManager.animated) {
				// Pressing the active powerup cancels it; another one activates only if the
				// manager is ready or cancelling the current one succeeds.
				if (PowerupManager.instance.current == this) {
					PowerupManager.instance.Cancel ();
				} else if (PowerupManager.IsReady() || PowerupManager.instance.Cancel()) {
					icon.sprite = pressedSprite;
						GameManager.instance.ReleaseChoice ();
						PowerupManager.SetCurrent (this);
						power.Invoke ();
				}
			}
		}
		else
		{
			PowerupManager.instance.Cancel ();
			ScrollStore.PowerupStore (id);
		}
	}

	public void Cancel()
	{
		icon.sprite = defaultSprite;
	}

	public void Finish ()
	{
		// Under unlimited mode with 0 stored, this stores 0 again and still reads as 1. Example: 0
		// reads 1, and 1−1 stores 0.
		SetLeftUses(UsesTotal - 1);
		AchievementManager.Get(AchievementManager.ProgressEvents.PointsSpent).Increase(1);
		Cancel ();
		usedInGame++;
		// usedInGame is reset by Init.
		if (usedInGame >= usesPerGame) {
			PowerupManager.RemovePowerup(this);
		}
	}
}
