/*
 * Press feedback for a settings button: the inner graphic is squashed to 95% height while held and
 * restored on release, and a completed click runs the button script.
 */
using UnityEngine;

[RequireComponent(typeof(BaseButtonScript))]
[RequireComponent(typeof(Collider2D))]
public class PressedSettingButton : MonoBehaviour
{
    public GameObject innerButton;

    private void OnMouseDown()
    {
        innerButton.transform.localScale = new Vector2(1, 0.95f);
    }

    private void OnMouseUp()
    {
        innerButton.transform.localScale = Vector2.one;
    }

    private void OnMouseUpAsButton()
    {
        GetComponent<BaseButtonScript>().ButtonClicked();
    }
}
