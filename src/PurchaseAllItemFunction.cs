/*
 * Offers a bundle of infinite powerups, time mode and infinite life, and changes the offer to fit
 * what the player already owns. Start applies each unlock that is already active and subscribes to
 * the GameSceneManager event for each one that is not. The first owned unlock switches the product
 * to a bundle of the other two, with its own sprite and price. A second owned unlock hides the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseAllItemFunction : BaseInternetButtonScript
{
    public SpriteRenderer innerButton;
    public Sprite withNoDoubler;
    public Sprite withNoTimeMode;
    public Sprite withNoInfiniteLife;
    public Text priceLabel;

    public float price;
    public float priceWithNoDoubler;
    public float priceWithNoTimeMode;
    public float priceWithNoInfiniteLife;

    static System.Action<bool> adp;

    /// <summary>
    /// Shared by the three handlers, so whichever runs first changes the offer and any later one
    /// hides the button.
    /// </summary>
    private bool allAvailable = true;
    private IAPProductEnum item = IAPProductEnum.GetAll;

    private void Start() {
        // Set before the checks so a handler that runs below can overwrite it with a reduced
        // price.
        priceLabel.text = "$" + price;
        if (GameSceneManager.IsUnlimitedPowerupsActivated()) {
            InfinitePowerupsActivated();
        } else {
            GameSceneManager.onInfinitePowerupsActivated += InfinitePowerupsActivated;
        }

        if (GameSceneManager.IsTimeModeOpened()) {
            TimeModeOpened();
        } else {
            GameSceneManager.onTimeEnabled += TimeModeOpened;
        }

        if (GameSceneManager.IsInfiniteLife()) {
            InfiniteLivesEnabled();
        } else {
            GameSceneManager.onInfiniteLife += InfiniteLivesEnabled;
        }
    }

    protected override void ButtonClickAction () {
        PurchaseManager.PurchaseItem(item, (bool success) => {
            if (success) {
                // All three are granted on success, even when the product bought was a two-item
                // bundle.
                GameSceneManager.ActivateInfinitePowerups();
                GameSceneManager.OpenTimeMode();
                GameSceneManager.GetInfiniteLife();
            }
        });
    }

    /// <summary>
    /// Example: if time mode is already open at Start, TimeModeOpened picks
    /// InfinitePowerupsAndLives; when powerups are activated later, this call finds allAvailable
    /// false and hides the button.
    /// </summary>
    void InfinitePowerupsActivated() {
        if (allAvailable) {
            item = IAPProductEnum.TimeModeAndEndlessPlays;
            allAvailable = false;

            innerButton.sprite = withNoDoubler;
            priceLabel.text = "$" + priceWithNoDoubler;
        } else {
            Hide();
        }
    }

    void TimeModeOpened() {
        if (allAvailable) {
            item = IAPProductEnum.InfinitePowerupsAndLives;
            allAvailable = false;

            innerButton.sprite = withNoTimeMode;
            priceLabel.text = "$" + priceWithNoTimeMode;
        } else {
            Hide();
        }
    }

    void InfiniteLivesEnabled() {
        if (allAvailable) {
            item = IAPProductEnum.InfinitePowerupsAndTime;
            allAvailable = false;

            innerButton.sprite = withNoInfiniteLife;
            priceLabel.text = "$" + priceWithNoInfiniteLife;
        } else {
            Hide();
        }
    }

    void Hide() {
        gameObject.SetActive(false);
    }
}
