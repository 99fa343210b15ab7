using UnityEngine;
using UnityEngine.UI;

// A bonus's timer bar with the bonus's icon; icons is indexed by BonusItemType.
public class BonusTimerUI : MonoBehaviour
{
	public Slider bonusSlider;
	public Image icon;
	public Sprite[] icons;

	public void SetBonusSlider(float max, BonusItemType type)
	{
		bonusSlider.maxValue = max;
		bonusSlider.value = max;
		icon.sprite = icons[(int)type];
	}
}
