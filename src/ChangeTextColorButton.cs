/*
 * Tints a Text with clickedColor while the pointer holds it, restores the color captured in Awake
 * on release, and runs the button script on a completed click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Text))]
[RequireComponent(typeof(BaseButtonScript))]
public class ChangeTextColorButton : MonoBehaviour
{
    public Color clickedColor;
    private Color startColor;

    private void Awake()
    {
        startColor = GetComponent<Text>().color;
    }

    /// <summary>
    /// Also restores on enable, so an object disabled mid-press does not come back tinted.
    /// </summary>
    private void OnEnable()
    {
        GetComponent<Text>().color = startColor;
    }

    private void OnMouseDown()
    {
        GetComponent<Text>().color = clickedColor;
    }

    private void OnMouseUp()
    {
        GetComponent<Text>().color = startColor;
    }

    private void OnMouseUpAsButton()
    {
        GetComponent<BaseButtonScript>().ButtonClicked();
    }
}
