// The options, remove ads and free stars, and offline.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the option menu, the remove-ads and free-star buttons, and the network popup from the
/// main screen, which the constructor reaches before each test. Paths start from the option menu's
/// base or from the network popup. Offline taps a button, checks the popup's opening text and
/// closes it. Die polls until game over appears.
/// </summary>
public class MenuTests : Game
{
	const string O = "Canvas/_MainScene_Menu_Option/_Prefab_Base/", Net = "Canvas/Prefab_Popup_NotReachable_Internet(Clone)";

	public MenuTests() { Home(); }

	static bool Shown(string path) { return Find(path) != null; }

	[Fact]
	public void OptionsToggleSoundsWalkLanguagesOpenTheStoreFailARestoreAndClose()
	{
		Do("tap Button_Option", "wait 0.1");
		// At 0.1 seconds, the option panel is still scaling in, between 0.2 and 0.8.
		Assert.InRange(Find(O + "Button_BGM").transform.parent.localScale.x, 0.2f, 0.8f);
		Do("wait 0.2", "tap Button_Effect", "wait 0.1", "tap Button_BGM", "wait 0.1");
		Assert.True(Get<Image>(O + "Button_Effect/Check").enabled && Get<Image>(O + "Button_BGM/Check").enabled);
		// Both toggles write 0 to PlayerPrefs, and a lit check image marks a sound as off.
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("Enable_Effect"), PlayerPrefs.GetInt("Enable_BGM")));
		Assert.Equal(0f, Get<AudioSource>("Child_BGM").volume);
		Do("tap Button_BGM", "wait 0.1");
		Assert.False(Get<Image>(O + "Button_BGM/Check").enabled);
		Assert.Equal((1, 1f), (PlayerPrefs.GetInt("Enable_BGM"), Get<AudioSource>("Child_BGM").volume));

		Do("tap Language_Next", "wait 0.1");
		Assert.True(Get<Image>(O + "Language_Japanese").enabled);
		Assert.False(Get<Image>(O + "Language_English").enabled);
		Assert.Equal("Title_ja_Castle", Get<Image>("Title").sprite.name);
		// Next goes from English to Japanese; two Prevs pass English and reach Korean.
		Do("tap Language_Prev", "wait 0.1", "tap Language_Prev", "wait 0.1");
		Assert.True(Get<Image>(O + "Language_Korean").enabled);
		Assert.Equal(("Title_ko_Castle", "Start_ko"), (Get<Image>("Title").sprite.name, Get<Image>("Start").sprite.name));

		Do("tap Button_Review", "wait 0.1", "tap Button_Restore", "wait 0.5");
		Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.zentelio.dodgearrows", Log.ToString());
		// The restore fails, and an exit popup shows that failure.
		Assert.True(Shown("Canvas/Prefab_Popup_6_Exit(Clone)/Text_2_Fail_Restore"));
		Do("tap _0_Button_Exit", "wait 0.5", "tap Button_GoBack", "wait 0.4");
		Assert.False(Shown("Canvas/Prefab_Popup_6_Exit(Clone)") || Shown("Canvas/_MainScene_Menu_Option"));

		// New arrows follow the effect setting.
		Do("tap Button_Play", "wait 2", "tap Button_checkStart", "wait 0.5");
		var arrows = Object.FindObjectsOfType(typeof(_Game_Arrow_1_Data)) as _Game_Arrow_1_Data[];
		Assert.NotEmpty(arrows);
		// Arrows spawned after effects are turned off start with zero volume.
		Assert.All(arrows, a => Assert.Equal(0f, a.audioSource.volume));
	}

	[Fact]
	public void RemoveAdsIsDeclinedAndAFreeStarVideoPaysThenWaitsThreeMinutes()
	{
		Do("tap Button_RemoveAds", "wait 0.5");
		Assert.Contains("store: da_iap_noad payment declined", Log.ToString());
		// A declined purchase writes no Restored key, shows no popup and keeps the button.
		Assert.False(PlayerPrefs.HasKey("Restored") || Shown("Canvas/Prefab_Popup_6_Exit(Clone)"));
		Assert.True(Shown("Button_RemoveAds"));

		Do("tap Button_RewardVideo", "wait 0.5");
		int offered = _Main_Manager_3_Popup._Instance._Number_RewardStar;
		Assert.InRange(offered, 10, 20);
		Assert.True(Shown("Canvas/Prefab_Popup_2_BonusStar(Clone)/Text_1_MainScen"));
		// Closing the offer pays nothing and starts no wait timer.
		Do("tap _0_Button_Exit", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("Number_Star"));
		Assert.False(Shown("Timer_RewardVideo"));

		Do("tap Button_RewardVideo", "wait 0.5", "tap _0_Button_Agree", "wait 3");
		Assert.Contains("ad: rewarded video", Log.ToString());
		Assert.Equal(offered, PlayerPrefs.GetInt("Number_Star"));
		// The three-minute wait has begun, so the timer reads 2:5x, for example 2:56.
		Assert.StartsWith("2:5", Get<Text>("Timer_RewardVideo").text);

		// A second tap during the wait does nothing.
		Do("tap Button_RewardVideo", "wait 0.5");
		Assert.False(Shown("Canvas/Prefab_Popup_2_BonusStar(Clone)"));
		Assert.Equal(offered, PlayerPrefs.GetInt("Number_Star"));
	}

	// Taps the button, expects the network popup with its text, and closes it.
	void Offline(string button, string text)
	{
		Do("tap " + button, "wait 0.3");
		Assert.StartsWith(text, Get<Text>(Net + "/Popup/Text").text);
		Do("tap " + Net + "/Popup/_0_Button_Exit", "wait 0.1");
		Assert.False(Shown(Net));
	}

	void Die()
	{
		// Polls for up to ten seconds.
		for (int i = 0; i < 20 && !Shown("Menu_GameOver"); i++) Player.Wait(0.5f);
		Assert.True(Shown("Menu_GameOver"));
	}

	[Fact]
	public void OfflineEachOnlineFeatureShowsTheNetworkPopupInThePlayersLanguage()
	{
		// A fixed random seed makes each run play out the same way.
		UnityEngine.Random.InitState(3);
		Do("tap Button_Play", "wait 2", "tap Button_checkStart");
		Die();
		// The six-second wait covers the video and the countdown.
		Do("tap Child_ContinueWithAds", "wait 6");
		Die();
		Do("net off");
		Offline("Child_BonusWithAds", "Unable to verify network.");
		Offline("Button_snsSharing", "Unable to verify network.");
		Offline("Button_GoogleRanking", "Unable to verify network.");
		// A restart reaches a new game over, where the continue is offered again for the offline
		// check.
		Do("tap Button_Restart", "wait 2", "tap Button_checkStart");
		Die();
		Offline("Child_ContinueWithAds", "Unable to verify network.");
		Do("tap Button_GoToMain", "wait 2");

		Offline("Button_RemoveAds", "Unable to verify network.");
		// Prev from English switches to Korean, so the next popups use Korean text.
		Do("tap Button_Option", "wait 0.3", "tap Language_Prev", "wait 0.1");
		Offline("Button_Review", "네트워크 확인에 실패했습니다.");
		Offline("Button_Restore", "네트워크 확인에 실패했습니다.");
		// While offline, no URL, leaderboard or share request was made.
		Assert.DoesNotContain("open url", Log.ToString());
		Assert.DoesNotContain("leaderboard:", Log.ToString());
		Assert.DoesNotContain("share:", Log.ToString());
	}
}
