using System;

/// <summary>
/// A social platform's sign-in, achievements, leaderboard and score report.
/// </summary>
public interface ISocialConnect
{
	void Initialize();
	void Login(Action callback = null);
	void ShowAchievements();
	void ShowLeaderBoard();
	void SubmitDistanceScore();
}
