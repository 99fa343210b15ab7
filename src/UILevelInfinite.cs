/*
 * At Start, the infinite-mode button is enabled only if the boss of level 10 on difficulty 1 has
 * been defeated. The button sprite switches to match, and the notify image shows only while the
 * mode is locked. The check runs once, so a boss defeated later is not reflected until Start runs
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelInfinite : MonoBehaviour {

    /// <summary>
    /// Joined to "Level" to form the key "Level10".
    /// </summary>
    private const int INFINITE_LEVEL_REQUIRED = 10;

    public Button infiniteButton;
    public GameObject notifyImage;
    public Sprite activeInfButtonSprite;
    public Sprite inactiveInfButtonSprite;

    // Use this for initialization
    void Start () {
        if(PlayerDataHelper.instance.IsBossDefeated("Level" + INFINITE_LEVEL_REQUIRED.ToString(), 1))
        {
            infiniteButton.interactable = true;
            infiniteButton.GetComponent<Image>().sprite = activeInfButtonSprite;
            notifyImage.SetActive(false);
        }
        else
        {
            infiniteButton.interactable = false;
            infiniteButton.GetComponent<Image>().sprite = inactiveInfButtonSprite;
            notifyImage.SetActive(true);
        }
    }
}
