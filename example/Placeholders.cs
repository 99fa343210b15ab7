// The host's placeholder assets for the catalog's resource folders: blank objects with the components the scripts look up.
using UnityEngine;

public static class Placeholders
{
	public static void Register()
	{
		StandIn.RegisterResources("Characters", path => Character(path, true));
		StandIn.RegisterResources("ShopCharacters", path => Character(path, false));
		StandIn.RegisterResources("Hats", path => StandIn.Asset(Name(path)));
		StandIn.RegisterResources("Weapons", path => StandIn.Asset(Name(path)));
		StandIn.RegisterResources("Mounts", Mount);
	}

	static string Name(string path)
	{
		return path.Substring(path.LastIndexOf('/') + 1);
	}

	// A character model: slots for hat and weapon, an Animator, and in-game a skinned "Body".
	static GameObject Character(string path, bool inGame)
	{
		GameObject model = StandIn.Asset(Name(path));
		model.AddComponent<Animator>();
		CharacterSlots slots = model.AddComponent<CharacterSlots>();
		slots.hatSlot = StandIn.Asset("HatSlot", model).transform;
		slots.weaponSlot = StandIn.Asset("WeaponSlot", model).transform;
		slots.characterStartSound = Resources.Load<AudioClip>("Sounds/" + Name(path) + "Start");
		slots.bossDefeatedSound = Resources.Load<AudioClip>("Sounds/" + Name(path) + "BossDefeated");
		if (inGame)
			StandIn.Asset("Body", model).AddComponent<SkinnedMeshRenderer>();
		return model;
	}

	static GameObject Mount(string path)
	{
		GameObject mount = StandIn.Asset(Name(path));
		mount.AddComponent<Animator>();
		return mount;
	}
}
