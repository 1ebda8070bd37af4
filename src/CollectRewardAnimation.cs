/*
 * Plays a coin-collect effect. Init stores a reward value, and Animate shows the object, fades one
 * sprite out, pulses the coin target and spawns coin effects aimed at it. Hide deactivates it
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class CollectRewardAnimation : MonoBehaviour
{
    public int emitterAmount;
    public Transform emitterPosition;
    public float emitterRadius;
    public SpriteRenderer coinTarget;
    public SpriteRenderer imageToHide;
    public CoinEffect coinEffectPrefab;

    private int reward;


    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Init(int reward)
    {
        this.reward = reward;
    }

    public void Animate()
    {

        gameObject.SetActive(true);
        // Resetting to opaque white lets the fade replay on each call.
        imageToHide.color = Color.white;
        imageToHide.DOFade(0, 0.3f).OnComplete(() =>
        {
            coinTarget.transform.DOScale(1.3f, 0.3f).OnComplete(()=> {
                coinTarget.transform.DOScale(1f, 0.3f);
            });
        });

        for (int i = 0; i < emitterAmount; i++)
        {
            var pos = new Vector3(Random.value - 0.5f, Random.value - 0.5f, 0);
            pos.Normalize();
            // The offset is radius times a random value halved, so radius 2 places coins up to 1
            // unit out.
            var coin = Instantiate(coinEffectPrefab, emitterPosition.position + pos * emitterRadius * Random.value/2, Quaternion.identity);
            coin.transform.SetParent(transform);
            // 0.6 times (0.5 to 1.5) gives values from 0.3 to 0.9.
            coin.Animate(coinTarget.transform.position, 0.6f*(0.5f + Random.value));
        }
    }
}
