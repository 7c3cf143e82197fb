// A run, and death with the game over.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : Game
{
	static _Game_Data Run { get { return _Game_Data._Instance; } }
	static Transform Me { get { return Run.Player.transform; } }
	static _Game_Arrow_1_Data[] Arrows { get { return Object.FindObjectsOfType(typeof(_Game_Arrow_1_Data)) as _Game_Arrow_1_Data[]; } }
	static Vector3 Arrow { get { return Arrows[0].transform.position.normalized; } }
	static bool Sparkling { get { return Get<ParticleSystem>("Canvas/GameScene/Menu_GameOver/Effect_Particle/Particle_1").isPlaying; } }
	static string Sprite { get { return Run.Player.MainImage.GetComponent<SpriteRenderer>().sprite.name; } }
	static string Sounds { get { return string.Join(" ", (Object.FindObjectsOfType(typeof(_Sound)) as _Sound[]).Select(s => s.GetComponent<AudioSource>().clip.name)); } }

	// Starts a run from the main screen or the game-over menu, and closes the tutorial while it shows.
	internal static void Play(string button = "Button_Play")
	{
		Do("tap " + button, "wait 1.6");
		if (Find("Hierarchy_Tutorial") != null) Do("tap Button_checkStart", "wait 0.1");
	}

	// Waits up to 5 s for an arrow to reach the player.
	internal static void Die()
	{
		for (int i = 0; i < 100 && Run.GameState != _Enum_GameState.PlayerDead; i++) Player.Wait(0.05f);
		Assert.Equal(_Enum_GameState.PlayerDead, Run.GameState);
	}

	// Moves the player by (x, y) field radii with a drag on the joystick.
	internal static void Move(float x, float y) { Player.Drag("_Game_Joystick", x * 150, y * 150); Player.Wait(0.2f); }

	[Fact]
	public void PlayShowsTheTutorial_ArrowsCome_TheJoystickMovesThePlayer_StarsAndTimeCount()
	{
		Random.InitState(3);
		Home();
		Transform option = Find("Button_Option").transform;
		float x = option.localPosition.x;
		Do("tap Button_Play", "wait 0.3");
		Assert.True(option.localPosition.x < x - 100);
		Do("wait 1");
		Assert.Null(Find("Canvas/MainScene"));
		Vector2 hand = Find("DragHand").transform.localPosition;
		Do("wait 0.5");
		Assert.NotEqual(hand, (Vector2)Find("DragHand").transform.localPosition);
		Assert.Equal(0f, Run.timer_Game);
		Do("tap Button_checkStart", "wait 0.1");
		Assert.Null(Find("Hierarchy_Tutorial"));

		// Far past the joystick's rim, away from the first arrow: the player stops on the field's rim.
		Vector3 a = Arrow;
		Player.Drag("_Game_Joystick", -a.x * 1500, -a.y * 1500);
		Player.Wait(0.05f);
		// The pad shows under the finger while it is down.
		Assert.True(Get<Image>("imgBackG").enabled && Get<Image>("imgStick").enabled);
		Player.Wait(0.15f);
		Assert.False(Get<Image>("imgBackG").enabled);
		Assert.Equal(Run.Player.Field_Radi, Me.position.magnitude, 3);
		Assert.True(a.x * Me.position.x + a.y * Me.position.y < 0);
		Assert.InRange(Run.timer_Game, 0.25f, 0.35f);

		// The debug list holds the waves, so the run lasts long enough for a visitor and a bonus star.
		Do("tap Debug_Button_ShowList", "wait 0.1");
		Assert.Empty(Arrows);
		int stars = _Data._Instance.Number_Star;
		// A visitor drops a star; the player drags onto it, unless it drifted into the player already.
		_Game_Manager_3_Item item = _Game_Manager_3_Item._Instance;
		for (int i = 0; i < 80 && item._Star == null && item._Number_getStar == 0; i++) Player.Wait(0.1f);
		if (item._Star != null)
		{
			GameObject star = item._Star;
			Do("wait 1.2");
			Vector3 to = (star.transform.position - Me.position) / Run.Player.Field_Radi;
			Move(to.x, to.y);
			Assert.False(star.activeSelf);
		}
		int value = item._Number_getStar;
		Assert.Contains(value, new[] { 1, 3, 5 });
		Assert.Equal(stars + value, _Data._Instance.Number_Star);
		Assert.Equal(value, PlayerPrefs.GetInt("Number_GetStar_inGame"));

		while (Run.timer_Game < 10.2f) Player.Wait(0.5f);
		Assert.Equal(1, Run.Number_BonusStar);
		Assert.Equal(stars + value + 1, _Data._Instance.Number_Star);
		Assert.Equal(1, PlayerPrefs.GetInt("Number_GetStar_Bonus"));
	}

	[Fact]
	public void AnArrowEndsTheRun_TheGameOverMenuShowsIt_TheFourthShowsAnAdBeforeTheParticles()
	{
		Home();
		Play();
		_Game_Manager_3_Item._Instance._Number_getStar = 2;
		Die();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Player_Circle_HighScore", Sprite);
		Assert.Equal("GameOver_HighScoreFail", Sounds);
		Assert.Null(Find("Menu_GameOver"));
		Do("wait 0.5");
		Assert.Equal(Get<Text>("Timer_High").text, Get<Text>("Timer_Last").text);
		Assert.Equal("0:01", Get<Text>("Timer_Last").text);
		Assert.Equal("GameOver_HighScoreFail GameOver_HighScoreSuccess_2", Sounds);
		Assert.True(Sparkling);
		// The first showing draws a number once, though the menu fills it before its own Awake.
		Assert.Equal(1, Find("Value_GetStar").transform.childCount);

		// Steps toward the first arrow: an earlier end, no new best.
		Play("Button_Restart");
		Vector3 a = Arrow;
		Move(a.x * 0.5f, a.y * 0.5f);
		Die();
		Assert.Equal("Player_Circle_Dead", Sprite);
		Do("wait 0.5");
		Assert.False(Sparkling);

		Play("Button_Restart");
		Die();
		Do("wait 0.5");
		Assert.DoesNotContain("ad: interstitial", Log.ToString());
		Play("Button_Restart");
		// Steps aside from the first arrow, so this run is the best.
		a = Arrow;
		Move(-a.y * 0.5f, a.x * 0.5f);
		Die();
		Do("wait 0.5");
		Assert.Contains("ad: interstitial", Log.ToString());
		Assert.True(_Data._Instance.Score_High > 1.3f);
		Do("wait 2");
		Assert.False(Sparkling);
		Do("wait 0.6");
		Assert.True(Sparkling);
	}

	[Fact]
	public void LaunchedOfflineTheFourthGameOverShowsTheRunWithNoAd()
	{
		Do("net off");
		Home();
		for (int i = 0; i < 4; i++)
		{
			Play(i == 0 ? "Button_Play" : "Button_Restart");
			_Game_Manager_3_Item._Instance._Number_getStar = i;
			Die();
			Do("wait 0.5");
		}
		Assert.Equal(3, Get<_Value>("Value_GetStar").Value);
		Assert.DoesNotContain("ad: interstitial", Log.ToString());
	}
}
