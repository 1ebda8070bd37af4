/*
 * Makes room for an ad banner: Show asks AdsManager for the banner, moves the powerup info down 50
 * units, shrinks this panel's height by bannerHeight and shows the remove-ads object, and Hide
 * undoes each step. The bannerOn flag turns repeated calls of either into no-ops, and Show acts as
 * Hide once Cockpit reports the app as ads-free. Show relies on the size and position cached in
 * Start.
 */
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine;

public class Banner : MonoBehaviour
{
    public float bannerHeight;
    public bool bannerOn = false;
    public GameObject removeAds;
    public GameObject powerupInformation;

    private Vector2 defaultSize;
    private RectTransform rectTransform;
    private Vector2 infoPos;
    // Use this for initialization

    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        defaultSize = rectTransform.sizeDelta;
        infoPos = powerupInformation.transform.localPosition;
    }

    public void Show()
    {
        if (Cockpit.AdsFree)
        {
            Hide();
            return;
        }

        if (!bannerOn)
        {
            AdsManager.Instance.ShowBanner();
            powerupInformation.transform.localPosition =
                new Vector2(infoPos.x, infoPos.y - 50); // banner 50 height can change
            // Example: a height of 900 with bannerHeight 100 becomes 800, and Hide puts back the
            // cached 900.
            rectTransform.sizeDelta = new Vector2(defaultSize.x, defaultSize.y - bannerHeight);
            removeAds.SetActive(true);
            bannerOn = true;
        }
    }

    public void Hide()
    {
        if (bannerOn)
        {
            AdsManager.Instance.HideBanner();
            powerupInformation.transform.localPosition = infoPos;
            rectTransform.sizeDelta = defaultSize;
            removeAds.SetActive(false);
            bannerOn = false;
        }
    }
}
