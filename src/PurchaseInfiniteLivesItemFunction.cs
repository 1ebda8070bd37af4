/*
 * Store button for the endless-plays purchase. If infinite life is already owned at Start, it
 * hides the price and shows the used sprite at once; otherwise it shows the price and waits for
 * onInfiniteLife to do the same. A click starts the purchase only while infinite life is not
 * owned, and grants it only on success.
 */
using System;
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseInfiniteLivesItemFunction : BaseInternetButtonScript
{
    public SpriteRenderer innerButton;
    public Sprite used;
    public Text priceLabel;
    public float price;
    private static Action<bool> adt;

    // Use this for initialization
    private void Start()
    {
        if (GameSceneManager.IsInfiniteLife())
        {
            OutOfStock();
        }
        else
        {
            priceLabel.text = "$" + price;
            // The price stays visible until this event fires.
            GameSceneManager.onInfiniteLife += OutOfStock;
        }
    }

    protected override void ButtonClickAction()
    {
        if (!GameSceneManager.IsInfiniteLife())
        {
            PurchaseManager.PurchaseItem(IAPProductEnum.EndlessPlays, (success) =>
            {
                if (success)
                {
                    GameSceneManager.GetInfiniteLife();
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
