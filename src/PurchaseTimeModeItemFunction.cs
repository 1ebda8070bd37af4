/*
 * Store button for the time-mode purchase. If the mode is already open at Start, it shows the used
 * sprite without a price; otherwise it shows the price and waits for onTimeEnabled to switch. A
 * click starts the purchase only while the mode is closed, and opens it only when the purchase
 * succeeds.
 */
using System;
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseTimeModeItemFunction : BaseInternetButtonScript
{
    public SpriteRenderer innerButton;
    public Sprite used;
    public Text priceLabel;
    public float price;
    private static Action<bool> adv;

    // Use this for initialization
    private void Start()
    {
        if (GameSceneManager.IsTimeModeOpened())
        {
            OutOfStock();
        }
        else
        {
            priceLabel.text = "$" + price;
            GameSceneManager.onTimeEnabled += OutOfStock;
        }
    }

    protected override void ButtonClickAction()
    {
        if (!GameSceneManager.IsTimeModeOpened())
        {
            PurchaseManager.PurchaseItem(IAPProductEnum.TimeMode, (success) =>
            {
                if (success)
                { 
                    GameSceneManager.OpenTimeMode();
                }
                // Logged for every purchase result, successful or not.
                FacebookManager.LogAppEvent("TimeMode purchased");
            });
        }
    }

    private void OutOfStock()
    {
        priceLabel.gameObject.SetActive(false);
        innerButton.sprite = used;
    }
}
