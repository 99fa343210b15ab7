using GooglePlayGames;

/// <summary>
/// The Google Play connection: Social calls go to Google Play once its platform is active.
/// </summary>
public class GooglePlayScr : GameCenterConnect
{
	public GooglePlayScr()
	{
		PlayGamesPlatform.Activate();
	}
}
