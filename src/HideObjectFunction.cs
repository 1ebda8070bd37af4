/*
 * Button that deactivates objectToHide when clicked, so that field must be assigned.
 */
using UnityEngine;

public class HideObjectFunction : BaseButtonScript
{
    public GameObject objectToHide;

    protected override void ButtonClickAction()
    {
        objectToHide.SetActive(false);
    }
}
