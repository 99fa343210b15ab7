/*
 * Fills one achievement group's card from two sources: static tier data (names, goals, bonuses)
 * and saved progress (completion flags, current amount). It shows one star per saved tier and sums
 * the stat bonuses of the completed tiers. It describes the first unfinished tier, or the last
 * tier when all are done. The card is refreshed on Start and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAchievementItem : MonoBehaviour
{
	public int achievementGroupId;
	public Text achievementName;
	public Text achievementDescription;
	public Text achievementProgress;
	public Text statsBonusText;
	public Text statsBonusNameText;
	public Slider progressSlider;
	public Sprite activeStarSprite;
	public Sprite inactiveStarSprite;
	public Image[] starsImage;

	void Start()
	{
		FillIn();

	}

	void OnEnable()
	{
		FillIn();

	}

	void FillIn()
	{
		CowboyAchievementInfo achievementInfo = PlayerDataHelper.instance.GetAchievementGroupDataByID(achievementGroupId);
		CowboyAchievement achievementSavedInfo = PlayerDataHelper.instance.GetAchievementGroupSaveByID(achievementGroupId);

		int damageBonus = 0;
		int ammoBonus = 0;
		int speedBonus = 0;
		int reloadBonus = 0;

		int completedAchievements = 0;
		// Every star is hidden first, so stars beyond the saved tier count stay hidden. starsImage
		// must hold at least as many images as there are saved tiers.
		for(int i=0; i<starsImage.Length; i++)
			starsImage[i].gameObject.SetActive(false);

		for(int i=0; i<achievementSavedInfo.achievGroup.Count; i++)
		{
			starsImage[i].gameObject.SetActive(true);

			if(achievementSavedInfo.achievGroup[i].completed)
			{
				completedAchievements++;
				starsImage[i].sprite = activeStarSprite;
				damageBonus += achievementInfo.achievGroup[i].damageBonus;
				ammoBonus += achievementInfo.achievGroup[i].ammoBonus;
				speedBonus += achievementInfo.achievGroup[i].shootBonus;
				reloadBonus += achievementInfo.achievGroup[i].reloadBonus;
			}
			else
			{
				starsImage[i].sprite = inactiveStarSprite;
			}
		}

		// The count of completed tiers doubles as the index of the tier to describe. With 3 tiers
		// and 1 done, tier 1 is shown; with all 3 done, the index is clamped to 2.
		if(completedAchievements >= achievementInfo.achievGroup.Count)
		{
			completedAchievements = achievementInfo.achievGroup.Count-1;
		}

		achievementName.text = achievementInfo.achievGroup[completedAchievements].name;
		achievementDescription.text = achievementInfo.achievGroup[completedAchievements].description;
		achievementProgress.text = achievementSavedInfo.currentAmount + "/" + achievementInfo.achievGroup[completedAchievements].requiredAmount;
		progressSlider.maxValue = achievementInfo.achievGroup[completedAchievements].requiredAmount;
		progressSlider.value = achievementSavedInfo.currentAmount;

		int bonusTypeCount = 0;

		if(damageBonus > 0) bonusTypeCount++;
		if(ammoBonus > 0) bonusTypeCount++;
		if(speedBonus > 0) bonusTypeCount++;
		if(reloadBonus > 0) bonusTypeCount++;

		string bonusText = string.Empty;

		// The label comes only from the pattern of bonuses on the first tier. For example, damage
		// above 0 with ammo at 0 gives "DAMAGE". Any combination not matched falls through to "ALL
		// STATS".
		if(achievementInfo.achievGroup[0].damageBonus > 0 && achievementInfo.achievGroup[0].ammoBonus == 0)
		{
			bonusText = "DAMAGE";
		}
		else if(achievementInfo.achievGroup[0].ammoBonus > 0 && achievementInfo.achievGroup[0].shootBonus == 0)
		{
			bonusText = "AMMO";
		}
		else if(achievementInfo.achievGroup[0].shootBonus > 0 && achievementInfo.achievGroup[0].reloadBonus == 0)
		{
			bonusText = "SPEED";
		}
		else if(achievementInfo.achievGroup[0].reloadBonus > 0 && achievementInfo.achievGroup[0].damageBonus == 0)
		{
			bonusText = "RELOAD";
		}
		else
		{
			bonusText = "ALL STATS";
		}

		statsBonusNameText.text = bonusText;

		// When more than one bonus type is nonzero, only the damage total is displayed.
		if(bonusTypeCount > 1)
		{
			statsBonusText.text = "+" + damageBonus.ToString();
		}
		else if(bonusTypeCount == 1)
		{
			if(damageBonus > 0) statsBonusText.text = "+" + damageBonus.ToString();
			else if(ammoBonus > 0) statsBonusText.text = "+" + ammoBonus.ToString();
			else if(speedBonus > 0) statsBonusText.text = "+" + speedBonus.ToString();
			else if(reloadBonus > 0) statsBonusText.text = "+" + reloadBonus.ToString();
		}
		else
		{
			statsBonusText.text = "+0";
		}
	}
}
