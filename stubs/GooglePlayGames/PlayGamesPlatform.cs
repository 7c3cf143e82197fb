// Stands in for Google Play Games (GooglePlayGames.PlayGamesPlatform and
// GooglePlayGames.BasicApi.PlayGamesClientConfiguration): as the active Social platform it signs in
// a local player (on a later frame, succeeding when the network is reachable, and printing
// `sign-in: local player`), keeps the best score
// reported per board, and ShowLeaderboardUI prints `leaderboard: <id> best <score>` (`best none`
// before any score).
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using StandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }

		// The best score per board, kept by the service across sign-ins.
		static readonly Dictionary<string, long> best = new Dictionary<string, long>();

		readonly LocalUser user = new LocalUser();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform();
		}

		public static void Activate()
		{
			Social.Active = Instance;
		}

		// A reset (StandIn.Player.Reset) leaves no instance and no scores.
		static PlayGamesPlatform()
		{
			Player.Resetting += () =>
			{
				Instance = null;
				best.Clear();
			};
		}

		public ILocalUser localUser => user;

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Player.Later(() =>
			{
				bool success = Player.Online && user.authenticated;
				if (success && (!best.TryGetValue(board, out long old) || score > old)) best[board] = score;
				callback(success);
			});
		}

		public void ShowLeaderboardUI(string board)
		{
			Player.Print("leaderboard: " + board + " best " + (best.TryGetValue(board, out long score) ? score.ToString() : "none"));
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				Player.Later(() =>
				{
					if (Player.Online && !authenticated) Player.Print("sign-in: local player");
					if (Player.Online) authenticated = true;
					callback(Player.Online);
				});
			}
		}
	}
}
