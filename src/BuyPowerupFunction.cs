/*
 * Store button that sells a number of powerup uses, either bought for price or, when price is zero
 * or below, earned by watching a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRACockpit;

public class BuyPowerupFunction : BaseButtonScript
{
    public float price;
    public Text buttonText;

    public void Init(int uses, float price)
    {
        this.price = price;
        if (price > 0)
            buttonText.text = uses + " FOR $" + price;
        else
        {
            buttonText.text = uses + " FOR ";
            // The free offer is shown only if a rewarded video is available when Init runs.
            gameObject.SetActive(AdsManager.Instance.HasRewardedVideo());
        }
    }

    protected override void ButtonClickAction()
    {
        if (price > 0)
            ScrollStore.PurchaseUses();
        else
        {
            gameObject.SetActive(false);
            // Marks the coming video as not being for a life, the opposite of what
            // LifeRewardedVideoFunction sets.
            GameSceneManager.rewardedVideoForLife = false;
            AdsManager.Instance.ShowRewardedVideo();
        }
    }
}
