// Plain stand-in for Unity's engine: Social and its local platform (sign-in succeeds; progress and scores are kept and printed).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get { return active ?? (active = new Local()); }
			set { active = value; }
		}

		public static ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's ILocalUser also extends the user profile (userName, id) and has friends, underage
	/// and LoadFriends; this one has only sign-in.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	/// <summary>
	/// Unity's ISocialPlatform can also load achievements, scores and users and create
	/// leaderboards; this one has only the two reports and the two UI calls.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	// The platform on this machine. Reports need a signed-in user, as Unity's local platform does.
	public class Local : ISocialPlatform
	{
		readonly Impl.LocalUser user = new Impl.LocalUser();

		// Stand-in records: the highest progress per achievement id and the best score per leaderboard.
		public readonly Dictionary<string, double> achievementProgress = new Dictionary<string, double>();
		public readonly Dictionary<string, long> leaderboardScores = new Dictionary<string, long>();

		public ILocalUser localUser => user;

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok)
			{
				achievementProgress[achievementID] = achievementProgress.TryGetValue(achievementID, out double kept) ? Math.Max(kept, progress) : progress;
				Console.WriteLine("Social: achievement " + achievementID + " progress " + progress);
			}
			callback?.Invoke(ok);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok)
			{
				leaderboardScores[board] = leaderboardScores.TryGetValue(board, out long kept) ? Math.Max(kept, score) : score;
				Console.WriteLine("Social: score " + score + " reported to " + board);
			}
			callback?.Invoke(ok);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Social: achievements" + (achievementProgress.Count == 0 ? " (none reported)" : ""));
			foreach (KeyValuePair<string, double> a in achievementProgress)
				Console.WriteLine("  " + a.Key + ": " + a.Value + "%");
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Social: leaderboards" + (leaderboardScores.Count == 0 ? " (no scores)" : ""));
			foreach (KeyValuePair<string, long> s in leaderboardScores)
				Console.WriteLine("  " + s.Key + ": " + s.Value);
		}
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Social: signed in");
			callback?.Invoke(true);
		}
	}
}
