/*
 * Serializable group of achievement definitions with a numeric group ID and a flag marking whether
 * it is one-run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class CowboyAchievementInfo
{
    public string tmpGroupId;

    public int groupID;
    public bool oneRunAchievement;
    public List<SingleAchievementInfo> achievGroup = new List<SingleAchievementInfo>();
}
