/*
 * Runs the button script's ButtonClicked when a press on the object's 2D collider is released over
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(BaseButtonScript))]
public class CallOnPressButton : MonoBehaviour
{
    private void OnMouseUpAsButton()
    {
        GetComponent<BaseButtonScript>().ButtonClicked();
    }
}
