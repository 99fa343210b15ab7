using System.Collections.Generic;

// The records of the saved state (PlayerData); items are named as in the catalog.

[System.Serializable]
public class Hat
{
	public string name;
}

[System.Serializable]
public class Weapon
{
	public string name;
	public int level;
}

[System.Serializable]
public class Vehicle
{
	public string name;
	public int level;
}

[System.Serializable]
public class CowboyAchievement
{
	public int groupID;
	public int currentAmount;
	public List<SingleAchievement> achievGroup;

	public CowboyAchievement(CowboyAchievementInfo info)
	{
		groupID = info.groupID;
		achievGroup = info.achievGroup.ConvertAll(tier => new SingleAchievement(tier));
	}
}

// A level's progress; the arrays are indexed by difficulty - 1.
[System.Serializable]
public class LevelRecord
{
	public string levelName;
	public bool open;
	public bool[] completed = new bool[3];
	public bool[] bossDefeated = new bool[3];
	public LevelMissions[] missionsDone = { new LevelMissions(), new LevelMissions(), new LevelMissions() };

	public LevelRecord(string name)
	{
		levelName = name;
	}
}
