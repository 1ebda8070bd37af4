/*
 * Makes an object twinkle without end: after a random pause of 0.5 to 2 seconds it grows, shrinks
 * and spins, then starts over with new random values. Show starts the loop, and Hide kills the
 * running sequence before deactivating the object.
 */
using DG.Tweening;
using UnityEngine;

public class SparkleAnimation : MonoBehaviour
{
    private Sequence mySequence;

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        BlinkSparkle();
    }

    public void Hide()
    {
        if (mySequence != null)
        {
            mySequence.Kill();
            mySequence = null;
        }

        gameObject.SetActive(false);
    }

    private void BlinkSparkle()
    {
        if (mySequence != null)
            mySequence.Kill();

        mySequence = DOTween.Sequence();
        float delay = Random.Range(0.5f, 2);

        // Duration is read while the sequence holds only the two scale steps, so the spin lasts
        // their 0.5 seconds. SetUpdate(true) keeps the tweens running while the game's time scale
        // is paused.
        mySequence.Append(transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetUpdate(true)).Append(transform
                .DOScale(new Vector3(0, 0, 0), 0.3f).SetUpdate(true))
            .Insert(0, transform.DORotate(new Vector3(0, 0, Random.Range(-600, 600)), mySequence.Duration(true),
                RotateMode.FastBeyond360).SetUpdate(true)).PrependInterval(delay).SetUpdate(true)
            .OnComplete(() => { BlinkSparkle(); });
    }
}
