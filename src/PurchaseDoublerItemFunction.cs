/*
 * Store button for the infinite-powerups purchase. On Start it switches straight to the used look
 * if the powerups are already active; otherwise it shows the price and subscribes OutOfStock to
 * the activation event. A click starts the purchase only while the powerups are inactive, and
 * activates them only if the purchase reports success.
 */
using System;
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseDoublerItemFunction : BaseInternetButtonScript
{
    public SpriteRenderer innerButton;
    public Sprite used;
    public Text priceLabel;
    public float price;
    private static Action<bool> adr;

    private void Start()
    {
        if (GameSceneManager.IsUnlimitedPowerupsActivated())
        {
            OutOfStock();
        }
        else
        {
            priceLabel.text = "$" + price;
            // Subscribed only while not yet active, so whatever raises
            // onInfinitePowerupsActivated, this purchase included, turns the button to its used
            // look.
            GameSceneManager.onInfinitePowerupsActivated += OutOfStock;
        }
    }

    protected override void ButtonClickAction()
    {
        if (!GameSceneManager.IsUnlimitedPowerupsActivated())
        {
            PurchaseManager.PurchaseItem(IAPProductEnum.InfinitePowerups, (success) =>
            {
                if (success)
                {
                    GameSceneManager.ActivateInfinitePowerups();
                }
            });
        }
    }

    private void OutOfStock()
    {
        priceLabel.gameObject.SetActive(false);
        innerButton.sprite = used;
    }
}
