using UnityEngine;

// The run's enums and small inspector data.
public enum GameState { STATE_PLAYING, STATE_PAUSED, STATE_GAMEOVER, STATE_MENU }

public enum EnemyType { ENEMY_BOTH, ENEMY_MELEE, ENEMY_RANGED }

public enum ObstacleType { Bot, Cactus, Hole, Rock }

// Cast to float for the Animator's DeathAnim.
public enum DeathAnimation { None, Fall, Front, Back }

public enum PlayerMountState { NONE, UNMOUNTED, HORSE, BULL }

public enum TutorialHint { ARROW_LEFT, ARROW_RIGHT, ARROW_UP, ARROW_DOWN, TAP }

[System.Serializable]
public class LevelSpeed
{
	public float min;
	public float max;
}

[System.Serializable]
public class LevelBossInfo
{
	public GameObject boss;
}

// Lanes an obstacle stands on, set by the ObstaclePosDetectors.
[System.Serializable]
public struct ObstaclePosition
{
	public bool left;
	public bool center;
	public bool right;
}
