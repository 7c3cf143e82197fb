// The game-over actions and the pause.
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays whole runs into the game-over screen and the pause menu by sending scripted commands
/// through Player, then checks on-screen objects, PlayerPrefs, the captured Log text and live run
/// data. The static helpers read the game's singletons at call time, so each check sees the state
/// left by the commands just before it. Each test's steps depend on that order: a later check
/// assumes the stars, play counts and continue state earlier steps produced.
/// </summary>
public class GameOverTests : Game
{
	static _Game_Data Run { get { return _Game_Data._Instance; } }
	static int Stars { get { return _Data._Instance.Number_Star; } }
	static bool Shown(string path) { return Find(path) != null; }
	/// <summary>
	/// Counts every live arrow data component, so zero means none is in flight.
	/// </summary>
	static int ArrowsFlying { get { return (Object.FindObjectsOfType(typeof(_Game_Arrow_1_Data)) as _Game_Arrow_1_Data[]).Length; } }
	static AudioSource Music { get { return _Manager_2_Sound._Instance.Child_BGM; } }

	[Fact]
	public void ShareRankingContinueBonusRestartAndHome()
	{
		Home();
		RunTests.Play();
		RunTests.Die();
		Do("wait 0.6", "tap Button_snsSharing", "wait 2.2", "tap Button_snsSharing", "wait 2.2");
		Assert.True(File.Exists(Path.Combine(Data, "GoodCircle_DodgeArrow_ScreenShot.png")));
		// Each share writes one send line to Log, so two taps give two lines, while the sharing
		// counter below stays at one.
		Assert.Equal(2, Log.ToString().Split('\n').Count(l => l.StartsWith("share: action=android.intent.action.SEND type=image/png")));
		Assert.Equal(1, PlayerPrefs.GetInt("Number_SharingTime"));
		Do("tap Button_GoogleRanking", "wait 0.1");
		// The posted score is the best score times 1000, truncated to a long; for example, 12.5
		// gives 12500.
		Assert.Contains("leaderboard: YOUR_LEADERBOARD_ID best " + (long)(_Data._Instance.Score_High * 1000), Log.ToString());

		// Closing the video early gives no continue and covers the button.
		Do("tap Child_ContinueWithAds", "wait 0.5", "key Escape", "wait 0.2");
		Assert.True(Shown("Child_Cover"));
		Assert.False(Shown("Menu_Pause"));

		// Restart: a new run behind the fade, the play counted.
		Do("tap Button_Restart", "wait 0.2");
		Assert.False(Shown("Menu_GameOver"));
		Assert.Equal(0f, Run.timer_Game);
		// Partway through the fade, the cover's alpha is between 0.5 and 0.99.
		Assert.InRange(Get<Image>("BlockScreen").color.a, 0.5f, 0.99f);
		Assert.Equal(1, PlayerPrefs.GetInt("Number_PlayTime"));
		Assert.True(PlayerPrefs.GetFloat("TotalTime_Sec") > 1);
		RunTests.Play("Button_Restart");
		RunTests.Move(0, -0.4f);
		RunTests.Die();
		Do("wait 0.6");

		// Continue: the video, then 3-2-1 from the same spot with no arrows in flight.
		Vector3 at = Run.Player.Field_Radi * (Vector3)Run.Player.Posi_Scaled;
		Assert.NotEqual(Vector3.zero, at);
		float time = Run.timer_Game;
		Do("tap Child_ContinueWithAds", "wait 2.2");
		Assert.Equal("Countdown_3", Get<Image>("Child_Countdown").sprite.name);
		Assert.False(Shown("Menu_GameOver"));
		Assert.Equal(0, ArrowsFlying);
		// The run timer is frozen while the video plays.
		Assert.Equal(time, Run.timer_Game);
		Do("wait 3");
		Assert.Equal(at, Run.Player.transform.position);
		Assert.False(Shown("Menu_Pause"));
		// After the 3-second countdown, the timer has moved on by at most 0.3.
		Assert.InRange(Run.timer_Game, time, time + 0.3f);
		RunTests.Die();
		Do("wait 0.6");
		// Once a continue has been used in this run, the next death no longer offers it.
		Assert.False(Shown("Child_ContinueWithAds"));
		Transform bonus = Find("Child_BonusWithAds").transform;
		// Reads the multiplier from the name of the only active child, skipping its first seven
		// characters; Single throws if none or several are active.
		int x = int.Parse(Enumerable.Range(0, bonus.childCount).Select(bonus.GetChild).Single(c => c.gameObject.activeSelf).name.Substring(7));

		// Bonus: the run's stars (here set to 2) once more for each step above one.
		_Game_Manager_3_Item._Instance._Number_getStar = 2;
		int stars = Stars;
		Do("tap Child_BonusWithAds", "wait 2.2");
		// For example, with a multiplier of 3 and 2 run stars, the hold grows by (3-1)*2 = 4.
		Assert.Equal(stars + (x - 1) * 2, Stars);
		Assert.True(Shown("Child_Cover"));

		// Home behind the fade.
		Do("tap Button_GoToMain", "wait 0.2");
		Assert.True(Shown("Canvas/MainScene"));
		Assert.False(Shown("Canvas/GameScene"));
		Assert.True(Get<Image>("BlockScreen").enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("Number_PlayTime"));
	}

	[Fact]
	public void PauseStopsTimeAndSounds_ContinueCountsDown_AppPauseOpensIt_DeadCannot()
	{
		Home();
		RunTests.Play();
		Do("tap Button_Pause", "wait 0.1");
		float time = Run.timer_Game;
		Do("wait 1");
		Assert.True(Shown("Button_Continue"));
		// A paused game sets the time scale to zero, so the timer and the music both stop.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, Run.timer_Game);
		Assert.False(Music.isPlaying);

		Do("tap Button_Continue", "wait 1.5");
		// At 1.5 seconds into the countdown, the second image shows, and Home is hidden.
		Assert.Equal("Countdown_2", Get<Image>("Child_Countdown").sprite.name);
		Assert.False(Shown("Button_GoToMain"));
		Assert.Equal(time, Run.timer_Game);
		Do("wait 1.6");
		Assert.False(Shown("Menu_Pause"));
		Assert.True(Music.isPlaying);
		Assert.True(Run.timer_Game > time);

		// Pausing and resuming the app reopens the menu; tapping outside it also starts the
		// countdown.
		Do("app pause", "wait 0.1", "app resume", "wait 0.1");
		Assert.True(Shown("Button_Continue"));
		Do("tap OutSide", "wait 3.1");
		Assert.False(Shown("Menu_Pause"));
		Do("tap Button_Pause", "wait 0.1", "tap Button_GoToMain", "wait 0.1");
		Assert.True(Shown("Canvas/MainScene"));
		Do("wait 1.5");

		// Once dead, neither the button nor the app pause opens it.
		RunTests.Play();
		RunTests.Die();
		// After death, neither pausing the app nor the pause button opens the menu, and game over
		// still follows.
		Do("tap Button_Pause", "wait 0.1");
		Assert.False(Shown("Menu_Pause"));
		Do("app pause", "wait 0.1");
		Assert.False(Shown("Menu_Pause"));
		Do("wait 0.5");
		Assert.True(Shown("Menu_GameOver"));
	}
}
