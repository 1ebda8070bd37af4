/*
 * Squashes the inner button to 95% height while pressed and restores it on release; a completed
 * click runs the button script and then deactivates this object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(BaseButtonScript))]
public class HideOnPressButton : MonoBehaviour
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
        gameObject.SetActive(false);
    }
}
