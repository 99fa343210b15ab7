/*
 * Writes gold and crystal totals to two labels every frame. When a PlayerController exists, its
 * earnings are added to the stored amounts and rounded; for example, 100 plus 12.6 shows 113.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopCash : MonoBehaviour {

    public Text money;
    public Text crystals;

    private void Update()
    {
        SetCash();
    }

    public void SetCash()
    {
        if(PlayerController.instance != null)
        {
            money.text = Mathf.RoundToInt(PlayerDataHelper.instance.Gold + PlayerController.instance.gold).ToString();
            crystals.text = Mathf.RoundToInt(PlayerDataHelper.instance.Crystals + PlayerController.instance.crystals).ToString();
        }
        else
        {
            money.text = PlayerDataHelper.instance.Gold.ToString();
            crystals.text = PlayerDataHelper.instance.Crystals.ToString();
        }
       
    }
}
