/*
 * Serializable level data with a name, a default-unlock flag and three mission slots that the
 * constructor fills.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LevelInfo
{

	public string levelName;
	public bool unlockedByDefault;
	public LevelMissions[] availableMissions = new LevelMissions[3];


	public LevelInfo(string name, bool unlocked)
	{
		levelName = name;
		unlockedByDefault = unlocked;
		// Every slot gets a new LevelMissions, so none is left null.
		for (int i = 0; i < availableMissions.Length; i++)
		{
			availableMissions[i] = new LevelMissions();
		}
	}
}
