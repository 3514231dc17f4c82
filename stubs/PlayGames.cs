// Stand-in for Google Play Games, a plain one: Activate makes it Social.Active, its user signs in
// when asked, ReportScore keeps the best score of each board, and ShowLeaderboardUI prints them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		readonly User user = new User();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
			Host.Say("games", "activated");
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue(board, out old) || score > old) best[board] = score;
			Host.Say("games", "score " + score + " reported to " + board);
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Host.Say("games", "leaderboard " + board + ": " + (best.TryGetValue(board, out score) ? "best " + score : "no scores"));
		}

		class User : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Host.Say("games", "signed in");
				callback(true);
			}
		}
	}
}
