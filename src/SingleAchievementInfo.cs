/*
 * Serializable definition of one achievement: its name, numeric ID, description, Google Play ID,
 * required amount and stat bonuses.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class SingleAchievementInfo
{
    public string name;
    public int achievementId;

    public string description;
    public string googlePlayID;
    public int requiredAmount;
    public int shootBonus;
    public int reloadBonus;
    public int ammoBonus;
    public int damageBonus;
}
