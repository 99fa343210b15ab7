// Plain stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): activating it makes the
// local Social platform the active one.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static PlayGamesPlatform Instance => Social.Active as PlayGamesPlatform;

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
				Social.Active = new PlayGamesPlatform();
			return Instance;
		}
	}
}
