// The progress rules that the jobs rest on, through the real _Data on the main scene.
using UnityEngine;
using Xunit;

public class DataTests : Game
{
	public DataTests() { Home(); }

	static _Data Data { get { return _Data._Instance; } }

	[Fact]
	public void PlayTimeCarriesFromSecondsToMinutesHoursAndDays()
	{
		Data._RecordTime(50);
		Data._RecordTime(75);
		Assert.Equal((2, 5f), (Data.TotalTime_Min, Data.TotalTime_Sec));
		Data._RecordTime(24 * 3600 - 125 + 61);
		Assert.Equal((1, 0, 1, 1f), (Data.TotalTime_Day, Data.TotalTime_Hour, Data.TotalTime_Min, Data.TotalTime_Sec));
		Assert.Equal(24 * 3600 + 61, Data._GetTotalTime_inSec());
		Assert.Equal(1, PlayerPrefs.GetInt("TotalTime_Day"));
	}

	[Fact]
	public void AStarCostLargerThanTheBalanceIsRefused()
	{
		Data._AddStar(30);
		Assert.False(Data._CostStar(31));
		Assert.True(Data._CostStar(30));
		Assert.Equal(0, PlayerPrefs.GetInt("Number_Star"));
		Assert.Equal(30, PlayerPrefs.GetInt("Number_Star_Total"));
	}

	[Fact]
	public void SkinAndStageChoicesAreRefusedWhenNotOwnedOrOutOfRange()
	{
		int skins = _Manager_1_Skin._Instance.Skin_Player.Length;
		Assert.False(Data._SetSkinIndex_Player(3));
		Assert.False(Data._SetSkinIndex_Player(skins));
		Assert.False(Data._SetSkinIndex_Player(-2));
		Assert.True(Data._SetSkinIndex_Player(1));
		Assert.True(Data._OpenSkin_Player(3));
		Assert.True(Data._SetSkinIndex_Player(3));
		Assert.Equal(3, PlayerPrefs.GetInt("SkinIndex_Player"));

		Assert.False(Data._SetSkinIndex_Stage(2));
		Assert.False(Data._SetSkinIndex_Stage(Data.HaveSkin_Stage.Length));
		Assert.True(Data._OpenSkin_Stage(2));
		Assert.True(Data._SetSkinIndex_Stage(2));
		Assert.Equal(2, PlayerPrefs.GetInt("SkinIndex_Stage"));
	}

	[Fact]
	public void AHighScoreOnlyOnAStrictlyHigherScore()
	{
		Assert.True(Data._SetScore(12.5f));
		Assert.False(Data._SetScore(12.5f));
		Assert.False(Data._SetScore(3));
		Assert.Equal((12.5f, 3f), (Data.Score_High, Data.Score_Last));
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("Score_High"));
	}
}
