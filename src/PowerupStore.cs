using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In charge of displaying selected powerup in store screen
/// </summary>
public class PowerupStore : MonoBehaviour {
	public Color[] colors;				//Build and use button color
	public string[] powerupNames;		//Name for powerups (Also indicator for sprites)
	public IAPProductEnum[] productIds;

	public Text powerupText; 			//Powerup name label
	public Sprite[] powerupsSprites;	//Powerups graphics

	public GameObject infoLocation; 	//Powerup graphic position
	public SpriteRenderer powerupImage;	//Powerup graphic

	public string[] powerupDescriptions;	//Index for each powerup description
	public Text powerupDescriptionText; 	//Label with powerup description

	public SpriteRenderer buttonBackground;	//Background of buy button
	public SpriteRenderer videoBackground;	//Background of video button

	public int[] uses;						//Number of uses set by purchase
	public float[] prices;					//Purchase prices

	public BuyPowerupFunction buyButton;	//Buy button
	public BuyPowerupFunction videoButton; //Video button

	int current;		//Current powerup selected

	/// <summary>
	/// Change current powerup. Change texts, animation and buy buttons
	/// </summary>
	/// <param name="i">The index of powerup to show.</param>
	public void SetPowerup(int i){
		current = i;

		powerupText.text = powerupNames [i];		//Change text
		powerupText.color = colors [i];				//Change color

		powerupImage.sprite = powerupsSprites [i];	//Change image
		// Inspector strings hold a literal backslash-n, which is turned here into a real line
		// break.
		powerupDescriptionText.text = powerupDescriptions[i].Replace("\\n", "\n"); //Change description

		PowerupManager.instance.Highlight (i);		//Animate on right

		UpdateButtons (i);							//Change buy and video value
	}

	public void PurchaseUses() {
		PurchaseUses (current);
	}

	/// <summary>
	/// The powerup index is captured now, so the uses go to the item that was bought even if the
	/// selection changes before the store replies.
	/// </summary>
	public void PurchaseUses(int powerup){
		PurchaseManager.PurchaseItem (productIds[powerup], success =>
		{
			if (success) {
				PowerupManager.AddUses (powerup, uses [powerup]);
                QUADETRA.QUADETRACockpit.FacebookManager.LogAppEvent(powerupNames[powerup] + " purchased", null);
			}
		});
	}

	public void AddOneUse(){
		PowerupManager.AddUses (current, 1);

		//Animate button
		videoButton.Init (1, 0);
	}

	/// <summary>
	/// Get the right color and uses, fill the buttons
	/// </summary>
	/// <param name="i">Powerup index</param>
	public void UpdateButtons(int i){
		// With unlimited powerups both buttons are hidden and the graphic is centred in the space
		// they leave.
		if (GameSceneManager.IsUnlimitedPowerupsActivated ()) {
			infoLocation.transform.localPosition = Vector3.zero;

			buyButton.gameObject.SetActive (false);
			videoButton.gameObject.SetActive (false);
		} else {
			buttonBackground.color = colors[i];
			videoBackground.color = colors [i];

			//Fill uses and price
			buyButton.Init (uses[i], prices[i]);

			//Animate button (Add one)
			videoButton.Init(1, 0);
		}
	}
}
