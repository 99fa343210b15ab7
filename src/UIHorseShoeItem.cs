/*
 * Shows horseshoe progress once, at Start. The first horseshoeLevel stars get the active sprite
 * and the rest the inactive one, and the message names the next difficulty to complete. Example:
 * level 2 with three stars lights two stars and asks for HARD.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHorseShoeItem : MonoBehaviour {

    public Text horseshoeMessage;    

    public Image[] starImages;
    public Sprite inactiveStar;
    public Sprite activeStar;

    void Start()
    {
        int horseshoeLevel = PlayerDataHelper.instance.GetHorseShoeLevel();
        for (int i = 0; i < starImages.Length; i++)
        {
            if (horseshoeLevel > i)
            {
                starImages[i].sprite = activeStar;
            }
            else
            {
                starImages[i].sprite = inactiveStar;
            }
        }

        if(horseshoeLevel == 0)
        {
            horseshoeMessage.text = "COMPLETE EASY TO UNLOCK";
        }
        else if(horseshoeLevel == 1)
        {
            horseshoeMessage.text = "COMPLETE NORMAL TO UPGRADE";
        }
        else if(horseshoeLevel == 2)
        {
            horseshoeMessage.text = "COMPLETE HARD TO UPGRADE";
        }
        else
        {
            // Any level other than 0, 1 or 2 clears the message.
            horseshoeMessage.text = string.Empty;
        }
    }
}
