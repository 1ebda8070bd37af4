/*
 * Floating score text that pops in, then flies to a target, fades out and destroys its own object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreEffect : MonoBehaviour
{
    public void Init(Color color, int score, Vector2 target)
    {
        Text tx = gameObject.GetComponent<Text>();
        tx.text = score.ToString();
        tx.color = color;
        tx.transform.localScale = Vector2.zero;
        Vector2 start = tx.transform.position;
        // Example: from (0,0) toward a target of (10,0), the first move stops at (3,0), 30% of the
        // way.
        Vector2 destiny = Vector2.Lerp(start, target, 0.3f);
        tx.transform.DOMove(destiny, 0.3f);
        // The second phase starts only after the pop-in scale ends; it then fades, shrinks and
        // moves in parallel for 0.3 seconds.
        tx.transform.DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            tx.DOFade(0, 0.3f).SetEase(Ease.InCirc);

            tx.transform.DOScale(Vector2.zero, 0.3f);
            tx.transform.DOMove(target, 0.3f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }
}
