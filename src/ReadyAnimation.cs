using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pops the ready badge in and keeps its shine turning slowly for as long as the object lives.
/// </summary>
public class ReadyAnimation : MonoBehaviour
{
    public Image shine;
    public Image sprite;

    private void OnEnable()
    {
        sprite.transform.localScale = Vector3.zero;
        sprite.transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);

        // Kills the rotation of an earlier OnEnable, so the loops do not stack.
        shine.transform.DOKill();
        shine.transform.localScale = Vector3.zero;
        shine.transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);
        // Incremental loops add 180 degrees each 6 second cycle, so the shine never snaps back to
        // its start angle.
        shine.transform.DOLocalRotate(new Vector3(0, 0, 180), 6f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Incremental);
    }
}
