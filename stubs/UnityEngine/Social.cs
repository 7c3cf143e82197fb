// Stands in for the engine's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): calls
// go to the active platform, which PlayGamesPlatform.Activate sets. The empty GameCenter namespace
// (with one unused internal type) is there because the game names it in a using.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		// A reset (StandIn.Player.Reset) leaves no active platform.
		static Social()
		{
			StandIn.Player.Resetting += () => Active = null;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

// A namespace reaches another assembly only through a type in it; this one is never used.
namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class GameCenterPlaceholder
	{
	}
}
