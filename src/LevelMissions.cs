
// The missions of a level at one difficulty: available ones in the catalog, done ones in the save.
[System.Serializable]
public class LevelMissions
{
	public bool killHalf;
	public bool machinegun;
	public bool shotgun;
	public bool pistol;
	public bool rocket;
	public bool noKills;
	public bool cashCollect;
}
