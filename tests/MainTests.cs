// The main screen, progress kept, and analytics and sign-in.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the main screen against saved progress by writing PlayerPrefs and relaunching through
/// Again, which waits for the main screen. Each Launch gives Log a new writer, so later Log checks
/// see only the latest launch. The digit helper reads a number from sprite names, letting a test
/// compare what is shown with the stored value.
/// </summary>
public class MainTests : Game
{
	// Relaunches with the intro seen and the given saved ints, and waits on the main screen.
	void Again(params (string key, int value)[] ints)
	{
		PlayerPrefs.SetInt("Event_IntroScene", 0);
		// Values are written before Launch so the new launch reads them at start.
		foreach (var (key, value) in ints) PlayerPrefs.SetInt(key, value);
		Launch();
		Player.Wait(3);
	}

	// The number that a row of digit images shows (its first child is the last digit).
	static int Shown(string path)
	{
		Transform t = Find(path).transform;
		// Reverses the children and joins their sprite names; for example, children showing 5, 9
		// and 1 read as 195.
		return int.Parse(string.Concat(Enumerable.Range(0, t.childCount).Reverse().Select(i => t.GetChild(i).GetComponent<Image>().sprite.name)));
	}

	static bool Mark { get { return Get<Image>("ExclamationMark").enabled; } }

	[Fact]
	public void StarsCountUp_TitleFollowsStage_MarkLightsWhenASkinCanOpen_AMetChallengeIsAnnouncedOnceThenTheSkinMenu()
	{
		PlayerPrefs.SetString("HaveSkin_Stage2", "HaveSkin_Stage2");
		// Owning stage 2 with ten plays meets a challenge, which is announced with only an agree
		// button.
		Again(("SkinIndex_Stage", 2), ("Number_PlayTime", 10));
		Assert.EndsWith("_Temple", Get<Image>("Title").sprite.name);
		Assert.Equal("Player_Photo1_Idle", Get<Image>("Image_Skin").sprite.name);
		Assert.Null(Find("_0_Button_Exit"));
		Do("tap _0_Button_Agree", "wait 1");
		Assert.NotNull(Find("_MainScene_Menu_Skin"));
		Assert.True(PlayerPrefs.HasKey("Player_Photo1"));

		Again(("Number_Star", 195));
		Assert.Null(Find("Image_Skin"));
		Assert.Equal(195, Shown("Value_HoldStar"));
		Assert.False(Mark);
		Do("tap Button_RewardVideo", "wait 0.5", "tap _0_Button_Agree");
		// Polls frame by frame, for up to 300 frames, until the reward changes the stored stars.
		for (int i = 0; i < 300 && _Data._Instance.Number_Star == 195; i++) Player.Wait(1 / 60f);
		Player.Wait(0.1f);
		int stars = _Data._Instance.Number_Star;
		Assert.InRange(stars, 205, 215);
		// The shown count lags the stored one and catches up within about 1.5 seconds.
		Assert.InRange(Shown("Value_HoldStar"), 196, stars - 1);
		// At 195 stars the mark is off; after the reward it is lit.
		Assert.True(Mark);
		Player.Wait(1.5f);
		Assert.Equal(stars, Shown("Value_HoldStar"));
	}

	[Fact]
	public void AStageWhoseWaitIsOverIsAnnouncedOnceToo()
	{
		// Ten minutes of total play ends a stage wait; the next relaunch does not announce it
		// again.
		Again(("TotalTime_Min", 10));
		Assert.NotNull(Find("Text_Stage_Open"));
		Do("tap _0_Button_Agree", "wait 1");
		Assert.NotNull(Find("_MainScene_Menu_Skin"));
		Again();
		Assert.Null(Find("Text_Stage_Open"));
	}

	[Fact]
	public void StarsBestTimeSkinsSoundsAndCountersSurviveARestart()
	{
		PlayerPrefs.SetString("HaveSkin_Stage1", "HaveSkin_Stage1");
		Again(("Player_Square", 0), ("SkinIndex_Player", 3), ("SkinIndex_Stage", 1), ("Number_Star", 7));
		Do("tap Button_Play", "wait 1.6", "tap Button_checkStart");
		// With no input, the run ends by itself; this polls for up to five seconds.
		for (int i = 0; i < 50 && Find("Menu_GameOver") == null; i++) Player.Wait(0.1f);
		Do("tap Button_GoToMain", "wait 2", "tap Button_Option", "wait 0.5", "tap Button_Effect", "tap Button_BGM", "wait 0.2");
		_Data d = _Data._Instance;
		// Joins the saved values into one string so a single comparison after the relaunch covers
		// all of them.
		string before = string.Join(" ", d.Number_Star, d.Score_High, d.SkinIndex_Player, d.SkinIndex_Stage, d.HaveSkin_Stage[1], d._GetTotalTime_inSec(), d.TotalTime_Sec);
		Assert.True(d.Score_High > 0);
		Assert.Contains("analytics: Play | Record total | total play 1", Log.ToString());

		Again();
		d = _Data._Instance;
		Assert.Equal(before, string.Join(" ", d.Number_Star, d.Score_High, d.SkinIndex_Player, d.SkinIndex_Stage, d.HaveSkin_Stage[1], d._GetTotalTime_inSec(), d.TotalTime_Sec));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Number_PlayTime"), PlayerPrefs.GetInt("Number_Tutorial")));
		Assert.Equal("Player_Square_Idle", Get<SpriteRenderer>("Hierarchy_Middle/Posi_SelectCharactor/Prefab_SpriteRenderer(Clone)").sprite.name);
		// Music that was turned off before the relaunch starts silent.
		Assert.Equal(0f, Get<AudioSource>("Child_BGM").volume);
		Do("tap Button_Option", "wait 0.5");
		Assert.DoesNotContain("off", Player.Show("Button_Effect") + Player.Show("Button_BGM"));
	}

	[Fact]
	public void StartingSignsInAndTapsSendEvents_OfflineTheMainScreenStillComesWithoutEither()
	{
		Again();
		Assert.Contains("sign-in: local player", Log.ToString());
		Do("tap Button_Play", "wait 0.5");
		Assert.Contains("analytics: Play | Start | taptostart", Log.ToString());
		Assert.Contains("analytics: Character | Play | play circle", Log.ToString());

		PlayerPrefs.SetInt("Event_IntroScene", 0);
		// Launch resets Log, so the checks below see only the offline launch.
		Launch();
		Do("net off", "wait 3");
		Assert.NotNull(Find("Canvas/MainScene"));
		Do("net on", "tap Button_Play", "wait 1.6");
		Assert.NotNull(Find("DragHand"));
		// With the network off at start, neither sign-in nor analytics is logged, even after it
		// comes back.
		Assert.DoesNotContain("sign-in:", Log.ToString());
		Assert.DoesNotContain("analytics:", Log.ToString());
	}
}
