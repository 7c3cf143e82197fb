// The skin menu.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the skin menu's player and stage carousels with drags and button taps, and TapCard opens
/// the card that has stopped in the middle. Stars are added through _Data to pay for skins. Leaving
/// the menu shows, on the main screen, only skins that are owned. The Shown helper joins the text
/// of the character and background holders so one Contains check can find either.
/// </summary>
public class SkinTests : Game
{
	const string Menu = "Canvas/_MainScene_Menu_Skin/_Prefab_Base/";

	// Taps the card in the middle of a carousel once it has stopped.
	static void TapCard(string slot) { Do("wait 1.2", "tap " + Menu + slot, "wait 0.5"); }
	static string Shown() { return Player.Show("Posi_SelectCharactor") + Player.Show("Posi_Background"); }

	[Fact]
	public void LockedSkinsAreBoughtAtRisingPrices_TooFewStarsOfferAVideo_ClosingKeepsTheOwnedChoice()
	{
		Home();
		// 600 stars pay for exactly the 200 and 400 skins, leaving zero for the next card.
		_Data._Instance._AddStar(600);
		Do("tap Button_Skin", "wait 1", "tap Button_Slot_Player_Next");
		TapCard("Slot_Player");
		Assert.Equal(200, Get<_Value>("Value_Price").Value);
		Do("tap _0_Button_Agree", "wait 1");
		// A bought card turns white.
		Assert.Equal(Color.white, Get<Image>("3").color);

		Do("drag 3 -270 0");                       // one card along: skin 4
		TapCard("Slot_Player");
		Assert.Equal(400, Get<_Value>("Value_Price").Value);
		Do("tap _0_Button_Agree", "wait 1", "tap Button_Slot_Player_Next");
		Assert.Equal(0, PlayerPrefs.GetInt("Number_Star"));
		TapCard("Slot_Player");                    // skin 5, with no stars left
		Assert.NotNull(Find("Canvas/Prefab_Popup_2_BonusStar(Clone)"));
		Do("tap _0_Button_Agree", "wait 3");
		Assert.Contains("ad: rewarded video", Log.ToString());
		Assert.InRange(PlayerPrefs.GetInt("Number_Star"), 10, 20);

		Do("tap Button_GoBack", "wait 1");         // skin 5 is locked: the skin stays 2
		Assert.Contains("Player_Circle_Idle", Shown());
		// A 540-pixel drag moves two cards, from skin 2 to skin 4.
		Do("tap Button_Skin", "wait 1", "drag 2 -540 0", "wait 1.5", "tap Button_GoBack", "wait 1");
		Assert.Contains("Player_Triangle_Idle", Shown());
		Assert.Equal(4, PlayerPrefs.GetInt("SkinIndex_Player"));
	}

	[Fact]
	public void MetChallengesAndEndedWaitsOpenSkinAndStage_AStageVideoCutsTheWait()
	{
		// One share meets the share challenge.
		PlayerPrefs.SetInt("Number_SharingTime", 1);
		PlayerPrefs.SetInt("Player_ShareOld", 0);  // its announcement on the main screen was seen
		Launch();
		Home();
		Do("tap Button_Skin", "wait 1");
		// Only the Next arrow is marked, since the met skin lies ahead.
		Assert.Equal((false, true), (Get<Image>("Image_ExcMark_Player_Prev").enabled, Get<Image>("Image_ExcMark_Player_Next").enabled));
		// Each drag starts from the card the previous one reached, 2, 4, 6 and 8, ending on 10.
		for (int i = 0; i < 4; i++) Do("drag " + (2 + 2 * i) + " -540 0", "wait 1");
		TapCard("Slot_Player");                    // skin 10, met
		Assert.Equal(9, Get<_Value>(Menu + "Slot_Player/Value_Display_Select").Value);
		Assert.Equal("Player_Share_Idle", Get<Image>("Image_Skin").sprite.name);
		Do("tap _0_Button_Agree", "wait 1", "tap Button_Slot_Player_Next");
		TapCard("Slot_Player");                    // skin 11, not met
		Assert.NotNull(Find("Canvas/Prefab_Popup_4_ChallengeSkin(Clone)/Child_Challenge/11"));
		Do("tap _0_Button_Exit", "wait 1", "tap Button_Slot_Player_Prev");

		Do("tap Button_Slot_Stage_Next");
		TapCard("Slot_Stage");
		Assert.Equal("10:00", Get<Text>("Timer_RemainTime").text);
		Do("tap _0_Button_Agree", "wait 3");
		// The video cuts three minutes, from 10:00 to 7:00.
		Assert.Equal("7:00", Get<Text>("NeedTime").text);
		// Recording 420 seconds meets the remaining 7:00.
		_Data._Instance._RecordTime(420);
		TapCard("Slot_Stage");
		Assert.NotNull(Find("Canvas/Prefab_Popup_5_Agree(Clone)/Text_1_OpenStage"));
		Do("tap _0_Button_Agree", "wait 1", "tap Button_GoBack", "wait 1.2");
		Assert.Contains("Player_Share_Idle", Shown());
		Assert.Contains("Stage_Sea", Shown());
		// The chosen stage switches the music to its own clip.
		Assert.Equal("BGM_Sea", Get<AudioSource>("Child_BGM").clip.name);
		Assert.True(Get<AudioSource>("Child_BGM").isPlaying);
	}
}
