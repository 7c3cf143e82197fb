// The progress rules that the game rests on, through the real _Data on the main scene.
using UnityEngine;
using Xunit;

public class DataTests : Game
{
	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts from the main scene with its
	/// own Home call.
	/// </summary>
	public DataTests() { Home(); }

	static _Data Progress { get { return _Data._Instance; } }

	[Fact]
	public void PlayTimeCarriesFromSecondsToMinutesHoursAndDays()
	{
		Progress._RecordTime(50);
		// 50 + 75 = 125 s carries into 2 min 5 s.
		Progress._RecordTime(75);
		Assert.Equal((2, 5f), (Progress.TotalTime_Min, Progress.TotalTime_Sec));
		// Adds 86,400 − 125 + 61 s to the 125 s already stored, for 86,461 s in all: 1 day, 0 h, 1
		// min, 1 s.
		Progress._RecordTime(24 * 3600 - 125 + 61);
		Assert.Equal((1, 0, 1, 1f), (Progress.TotalTime_Day, Progress.TotalTime_Hour, Progress.TotalTime_Min, Progress.TotalTime_Sec));
		Assert.Equal(24 * 3600 + 61, Progress._GetTotalTime_inSec());
		Assert.Equal(1, PlayerPrefs.GetInt("TotalTime_Day"));
	}

	[Fact]
	public void AStarCostLargerThanTheBalanceIsRefused()
	{
		Progress._AddStar(30);
		Assert.False(Progress._CostStar(31));
		// Spending exactly the balance is allowed; the lifetime total stays at 30, because
		// spending lowers only the balance.
		Assert.True(Progress._CostStar(30));
		Assert.Equal(0, PlayerPrefs.GetInt("Number_Star"));
		Assert.Equal(30, PlayerPrefs.GetInt("Number_Star_Total"));
	}

	[Fact]
	public void SkinAndStageChoicesAreRefusedWhenNotOwnedOrOutOfRange()
	{
		int skins = _Manager_1_Skin._Instance.Skin_Player.Length;
		Assert.False(Progress._SetSkinIndex_Player(3));
		Assert.False(Progress._SetSkinIndex_Player(skins));
		Assert.False(Progress._SetSkinIndex_Player(-2));
		Assert.True(Progress._SetSkinIndex_Player(1));
		Assert.True(Progress._OpenSkin_Player(3));
		Assert.True(Progress._SetSkinIndex_Player(3));
		Assert.Equal(3, PlayerPrefs.GetInt("SkinIndex_Player"));

		Assert.False(Progress._SetSkinIndex_Stage(2));
		Assert.False(Progress._SetSkinIndex_Stage(Progress.HaveSkin_Stage.Length));
		Assert.True(Progress._OpenSkin_Stage(2));
		Assert.True(Progress._SetSkinIndex_Stage(2));
		Assert.Equal(2, PlayerPrefs.GetInt("SkinIndex_Stage"));
	}

	[Fact]
	public void AHighScoreOnlyOnAStrictlyHigherScore()
	{
		Assert.True(Progress._SetScore(12.5f));
		// An equal score is not a new high, yet Score_Last still takes each score, as the 3 below
		// shows.
		Assert.False(Progress._SetScore(12.5f));
		Assert.False(Progress._SetScore(3));
		Assert.Equal((12.5f, 3f), (Progress.Score_High, Progress.Score_Last));
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("Score_High"));
	}
}
