// The intro, and the main screen's buttons.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts on a fresh data folder to see the intro, then relaunches on the same folder, where the
/// saved progress makes the slides skip.
/// </summary>
public class IntroTests : Game
{
	[Fact]
	public void FirstLaunchShowsTheSlidesThenLoadsTheMainScreen_LaterLaunchesSkipThem()
	{
		Player.Wait(0.5f);
		float alpha = Get<Image>("Image_Intro_1_Top").color.a;
		Assert.InRange(alpha, 0.3f, 0.7f);
		Assert.Null(Find("Canvas/MainScene"));
		Home();
		Assert.Contains("image 0", Player.Show("Value_HoldStar"));

		Launch();
		Player.Wait(0.5f);
		// On a later launch, the slides stay transparent while the loading text shows.
		Assert.Equal(0f, Get<Image>("Image_Intro_1_Top").color.a);
		Assert.True(Get<Image>("Text_Loading").enabled);
		Player.Wait(2);
		Assert.NotNull(Find("Canvas/MainScene"));
	}

	[Fact]
	public void AFingerThatSlidesOffAButtonBeforeLiftingIsNoTap()
	{
		Home();
		// A 400-pixel drag leaves the button and opens nothing; a 20-pixel drag stays on it and
		// counts as a tap.
		Do("drag Button_Option 400 0", "wait 0.5");
		Assert.Null(Find("_MainScene_Menu_Option"));
		Do("drag Button_Option 20 0", "wait 0.5");
		Assert.NotNull(Find("_MainScene_Menu_Option"));
	}
}
