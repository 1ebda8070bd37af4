/*
 * Shows the pressed sprite as an override on the Image while held and clears it on release; a
 * completed click also clears it before running the button script.
 */
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(BaseButtonScript))]
[RequireComponent(typeof(Image))]
public class SwitchSpriteButton : MonoBehaviour
{
    public Sprite pressed;

    private void OnMouseDown()
    {
        GetComponent<Image>().overrideSprite = pressed;
    }

    private void OnMouseUp()
    {
        GetComponent<Image>().overrideSprite = null;
    }

    private void OnMouseUpAsButton()
    {
        GetComponent<Image>().overrideSprite = null;
        GetComponent<BaseButtonScript>().ButtonClicked();
    }
}
