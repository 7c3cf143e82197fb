// The back key, a narrow screen and the pattern debug panel.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeviceTests : Game
{
	// Relaunches with the intro seen and waits on the main screen.
	void Again()
	{
		PlayerPrefs.SetInt("Event_IntroScene", 0);
		Launch();
		Player.Wait(3);
	}

	static _Game_Arrow_1_Data[] Arrows { get { return UnityEngine.Object.FindObjectsOfType(typeof(_Game_Arrow_1_Data)) as _Game_Arrow_1_Data[]; } }

	[Fact]
	public void BackAsksToQuitOnTheMainScreen_IgnoredInTheTutorial_PausesContinuesAndLeavesTheGameOver_AgreeQuits()
	{
		Again();
		// The first Escape opens the quit prompt and the second closes it.
		Do("key Escape", "wait 0.5");
		Assert.NotNull(Find("Text_ExitGame"));
		Do("key Escape", "wait 0.5");
		Assert.Null(Find("Text_ExitGame"));

		// 1.6 s after Play the tutorial hand is up, and Escape pauses nothing there.
		Do("tap Button_Play", "wait 1.6", "key Escape", "wait 0.1");
		Assert.Null(Find("Button_Continue"));
		Assert.NotNull(Find("DragHand"));
		Do("tap Button_checkStart", "wait 0.1", "key Escape", "wait 0.1");
		Assert.NotNull(Find("Button_Continue"));
		Assert.Equal(0f, Time.timeScale);
		// Escape on the pause menu resumes through a countdown; time runs again only once it ends,
		// 2.6 s later.
		Do("key Escape", "wait 0.5");
		Assert.Null(Find("Button_Continue"));
		Assert.True(Get<Image>("Child_Countdown").enabled);
		Do("wait 2.6");
		Assert.Null(Find("Menu_Pause"));
		Assert.Equal(1f, Time.timeScale);

		// Polls in 0.1 s steps, at most 60 of them, until the game-over menu appears; the test
		// goes on either way.
		for (int i = 0; i < 60 && Find("Menu_GameOver") == null; i++) Player.Wait(0.1f);
		Do("key Escape", "wait 2");
		Assert.NotNull(Find("Canvas/MainScene"));
		Do("key Escape", "wait 0.5", "tap _0_Button_Agree", "wait 0.1");
		Assert.True(Player.Quitted);
	}

	[Fact]
	public void BackClosesTheNetworkDialogBeforeAMenu_ThenEachMenu_NotAGrowingPopup_AndTheExitButtonOnlyCloses()
	{
		Again();
		// With the network off, Review opens a popup over the option menu; Escape must close that
		// popup first.
		Do("tap Button_Option", "wait 0.5", "net off", "tap Button_Review", "wait 0.2");
		Assert.NotNull(Find("Prefab_Popup_NotReachable_Internet(Clone)"));
		Do("key Escape", "wait 0.2");
		Assert.Null(Find("Prefab_Popup_NotReachable_Internet(Clone)"));
		Assert.NotNull(Find("_MainScene_Menu_Option"));
		Do("key Escape", "wait 0.5");
		Assert.Null(Find("_MainScene_Menu_Option"));
		Do("tap Button_Skin", "wait 0.5", "key Escape", "wait 0.5");
		Assert.Null(Find("_MainScene_Menu_Skin"));
		Do("tap Button_Custom", "wait 0.5", "key Escape", "wait 0.5");
		Assert.Null(Find("_MainScene_Menu_Custom"));

		// Two presses 0.05 s apart still leave a single quit prompt, and its exit button closes it
		// without quitting.
		Do("key Escape", "wait 0.05", "key Escape", "wait 0.5");
		Assert.NotNull(Find("Text_ExitGame"));
		Do("tap _0_Button_Exit", "wait 0.5");
		Assert.Null(Find("Text_ExitGame"));
		Assert.False(Player.Quitted);
	}

	[Fact]
	public void ANarrowScreenWidensTheCameraAndGrowsTheBackgroundAndMiddleGroup_AWideOneChangesNothing()
	{
		// The launch reads the screen size from this variable; finally clears it so later launches
		// get the default size.
		Environment.SetEnvironmentVariable("SCREEN_SIZE", "900x1600");
		try { Again(); }
		finally { Environment.SetEnvironmentVariable("SCREEN_SIZE", null); }
		// 9.6 * 1.2 = 11.52 is the expected camera size for this 900 by 1600 screen.
		Assert.Equal(900f, Get<RectTransform>("Canvas").rect.width);
		Assert.Equal(9.6f * 1.2f, Get<Camera>("_Main_Camera").orthographicSize, 3);
		Assert.Equal(Vector3.one * 1.2f, Find("Posi_Background").transform.localScale);
		Assert.Equal(Vector3.one * 1.2f, Find("Hierarchy_Middle").transform.localScale);

		// The next launch uses the default size, and the camera and middle group go back to 9.6
		// and scale one.
		Again();
		Assert.Equal(9.6f, Get<Camera>("_Main_Camera").orthographicSize, 3);
		Assert.Equal(Vector3.one, Find("Hierarchy_Middle").transform.localScale);
	}

	[Fact]
	public void TheDebugListHoldsTheWaves_APatternStartsAndHidesIt_IntervalAndNumberButtonsResetTheRunAndShowTheirValues()
	{
		Again();
		Do("tap Button_Play", "wait 1.6", "tap Button_checkStart", "wait 0.5");
		Assert.NotEmpty(Arrows);
		// Opening the list removes every arrow on screen, and picking Pattern_3 closes it and
		// spawns 8.
		Do("tap Debug_Button_ShowList", "wait 0.5");
		Assert.NotNull(Find("Pattern_16"));
		Assert.Empty(Arrows);
		Do("tap Pattern_3", "wait 0.05");
		Assert.Null(Find("Pattern_1"));
		Assert.Equal(8, Arrows.Length);

		// Five interval and eight number presses bottom out at 0.01 and 1; one press up then shows
		// 0.02 and 2, and the run timer restarts near 0.
		for (int i = 0; i < 5; i++) Do("tap _Debug_Button_Interval_Down");
		for (int i = 0; i < 8; i++) Do("tap _Debug_Button_Number_Down");
		Do("wait 0.5");
		Assert.Equal(("0.01", "1"), (Get<Text>("Debug_Text_Interval").text, Get<Text>("Debug_Text_Number").text));
		Do("tap _Debug_Button_Interval_Up", "tap _Debug_Button_Number_Up", "wait 0.1");
		Assert.Equal(("0.02", "2"), (Get<Text>("Debug_Text_Interval").text, Get<Text>("Debug_Text_Number").text));
		Assert.InRange(_Game_Data._Instance.timer_Game, 0f, 0.1f);
	}
}
