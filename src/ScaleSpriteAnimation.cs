/*
 * Pulses the sprite's object without end, scaling it up to 2 over 0.6 seconds and back again in a
 * yoyo loop.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ScaleSpriteAnimation : MonoBehaviour
{
    private void Start()
    {
        GetComponent<SpriteRenderer>().gameObject.transform.DOScale(2, 0.6f).SetLoops(-1, LoopType.Yoyo);
    }
}
