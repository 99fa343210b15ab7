using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Control a hat item in hats list.
/// </summary>
public class HatButton : MonoBehaviour
{
    public int hatId;

    public Image glowImage;
    Image hatImage;

    void Awake()
    {
        hatImage = GetComponent<Image>();
    }

    void OnEnable()
    {
        SetLevelImages();

        // Paired with StopListening in OnDisable so disabled buttons receive no upgrade events.
        EventManager.StartListening("UpgradeHat", SetLevelImages);
    }

    void OnDisable()
    {
        EventManager.StopListening("UpgradeHat", SetLevelImages);
    }

    // set images and properties to buttons depending on hat state
    // (bought, selected)
    void SetLevelImages()
    {
        // Unbought hats are dimmed; for the selected bought hat the glow is moved over this
        // button.
        hatImage.color = Color.white;

        if (!PlayerDataHelper.instance.HatBought(hatId))
        {
            hatImage.color = new Color(0.3f, 0.3f, 0.3f);
        }
        else
        {
            if (PlayerDataHelper.instance.GetCurrentHatId == hatId)
            {
                glowImage.rectTransform.anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
                glowImage.rectTransform.position = GetComponent<RectTransform>().position;
            }
        }
    }

}
