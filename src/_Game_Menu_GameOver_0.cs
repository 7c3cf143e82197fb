/*
 * Runs the game-over popup. On enable it freezes time, switches the shared Canvas to camera space
 * and picks which ad button or cover to show from the continue state. It then records the score
 * and may show an interstitial before playing the high-score particles. Its buttons restart,
 * return to main, share, open the leaderboard, or play a reward video that resumes the run through
 * the pause menu's countdown or adds bonus stars. OnDisable restores the overlay canvas and clears
 * the particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Game_Menu_GameOver_0 : MonoBehaviour
{
	public GameObject Effect_Particle;
	public _Timer Timer_Last;
	public _Timer Timer_High;
	public _Value Value_GetStar;
	public _Value Value_BonusStar;
	public Image Child_ContinueWithAds;
	public Image Child_BonusWithAds;
	public Image Child_Cover;

	public GameObject Debug_HidePopup;
	/// <summary>
	/// Vector3.zero marks that the debug hide button has not yet recorded a home position.
	/// </summary>
	Vector3 Debug_Ori_Popup = Vector3.zero;

	/// <summary>
	/// Counts game overs toward an interstitial and persists across openings of this popup.
	/// </summary>
	int Count;
	Canvas canvas;

	/// <summary>
	/// Rolled in OnEnable and read by the bonus video coroutine.
	/// </summary>
	int Bonus_X = 1;
	/// <summary>
	/// Lets the share counter rise at most once per opening of the popup.
	/// </summary>
	bool EnableCount_Sharing = true;

	private void OnEnable()
	{
		EnableCount_Sharing = true;

		if (Debug_Ori_Popup != Vector3.zero)
		{
			transform.position = Debug_Ori_Popup;
		}

		if (canvas == null)
			canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		canvas.renderMode = RenderMode.ScreenSpaceCamera;

		// Only game overs reached while the continue state is below _1_FreeContinue in enum order
		// add to the count.
		if (_Game_Data._Instance._State_Continue < _Game_Data._Enum_State_Continue._1_FreeContinue)
			Count++;

		Time.timeScale = 0f;
		_Manager_2_Sound._Instance.PauseSound();
		_Data data = _Data._Instance;
		_Game_Data gData = _Game_Data._Instance;

		Child_Cover.gameObject.SetActive(false);
		Child_ContinueWithAds.gameObject.SetActive(true);
		Child_BonusWithAds.gameObject.SetActive(false);

		if (_Game_Data._Instance._State_Continue == _Game_Data._Enum_State_Continue._2_Finished)
		{
			Child_Cover.gameObject.SetActive(true);
		}
		else if(_Game_Data._Instance._State_Continue == _Game_Data._Enum_State_Continue._3_Bonus)
		{
			Child_ContinueWithAds.gameObject.SetActive(false);
			Child_BonusWithAds.gameObject.SetActive(true);

			// Hides the first four children, so that exactly one multiplier label is re-enabled by
			// name below.
			for (int i = 0; i <= 3; i++)
			{
				Child_BonusWithAds.transform.GetChild(i).gameObject.SetActive(false);
			}

			int RandomInt = UnityEngine.Random.Range(1, 101);//Min:inclusive, Max:exclusive

			// The roll runs from 1 to 100: 1–5 gives x5 (5%), 6–20 x4 (15%), 21–50 x3 (30%),
			// 51–100 x2 (50%).
			if (RandomInt <= 5)
				Bonus_X = 5;
			else if (RandomInt <= 20)
				Bonus_X = 4;
			else if (RandomInt <= 50)
				Bonus_X = 3;
			else
				Bonus_X = 2;

			switch (Bonus_X)
			{
				case 2:
					Child_BonusWithAds.transform.Find("Number_2").gameObject.SetActive(true);
					break;
				case 3:
					Child_BonusWithAds.transform.Find("Number_3").gameObject.SetActive(true);
					break;
				case 4:
					Child_BonusWithAds.transform.Find("Number_4").gameObject.SetActive(true);
					break;
				case 5:
					Child_BonusWithAds.transform.Find("Number_5").gameObject.SetActive(true);
					break;
			}
		}

		// This result decides whether the high-score particles play, either now or after the
		// interstitial closes.
		bool isSuccess_NewHigh = _Data._Instance._SetScore(_Game_Data._Instance.timer_Game);

		// Every fourth counted game over shows an interstitial if one is made and loaded; the counter
		// resets only when that happens.
		if (Count >= 4 && _Manager_5_Ads._Instance.InterAd != null && _Manager_5_Ads._Instance.InterAd.IsLoaded())
		{
			Count = 0;
			bool isSuccess_InterAd = _Manager_5_Ads._Instance._ShowInterAd();

			StopCoroutine("Coroutine_WaitForInterAd");
			StartCoroutine(Coroutine_WaitForInterAd(isSuccess_InterAd, isSuccess_NewHigh));
		}
		else
		{
			Check_isSuccess_NewHigh(isSuccess_NewHigh);
		}

		Timer_High._SetTimer(_Data._Instance.Score_High);
		Timer_Last._SetTimer(_Data._Instance.Score_Last);
		Value_GetStar._SetValue(_Game_Manager_3_Item._Instance._Number_getStar);
		Value_BonusStar._SetValue(_Game_Data._Instance.Number_BonusStar);
	}

	IEnumerator Coroutine_WaitForInterAd(bool isSuccess_InterAd, bool isSuccess_NewHigh)
	{
		// Particles are stopped first; they are replayed only for a new high score.
		for (int i = 0; i < Effect_Particle.transform.childCount; i++)
		{
			Effect_Particle.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
		}

		if (isSuccess_InterAd == true)
		{
			_Main_Manager_4_Object._Instance._Game_Joystick.GetComponent<_Game_Player_3_JoystickPad>().touchCount = 0;
			_Manager_5_Ads InterAd = _Manager_5_Ads._Instance;
			// Polling by frame still works while Time.timeScale is 0, since coroutines resume on
			// each frame's update.
			while (InterAd._isShowing == true)
			{
				yield return null;
			}
		}

		// Realtime is required because the popup set Time.timeScale to 0, which would stall a
		// scaled wait.
		yield return new WaitForSecondsRealtime(0.5f);

		Check_isSuccess_NewHigh(isSuccess_NewHigh);
	}

	void Check_isSuccess_NewHigh(bool isSuccess_NewHigh)
	{
		if (isSuccess_NewHigh == true)
		{
			for (int i = 0; i < Effect_Particle.transform.childCount; i++)
			{
				Effect_Particle.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
			}
		}
	}

	void OnDisable()
	{
		if (canvas == null)
			canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		canvas.renderMode = RenderMode.ScreenSpaceOverlay;

		for (int i = 0; i < Effect_Particle.transform.childCount; i++)
		{
			ParticleSystem particle = Effect_Particle.transform.GetChild(i).GetComponent<ParticleSystem>();

			particle.Stop();
			particle.Clear();
		}

		Debug_HidePopup.SetActive(false);
	}

	public void Button_Restart()
	{
		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Gameover", "restart");

		_Manager_8_GoogleAnalytics._Instance._LogEvent_Play_Record();

		_Data._Instance._RecordTime(_Game_Data._Instance.timer_Game);

		_Main_Manager_1_Event._Instance.Restart();

		_Manager_2_Sound._Instance.StopSound();
		_Manager_2_Sound._Instance.RunBGM_Game();
		gameObject.SetActive(false);
	}

	public void Button_GoToMain()
	{
		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Homebutton", "home gameover");

		_Manager_8_GoogleAnalytics._Instance._LogEvent_Play_Record();

		_Data._Instance._RecordTime(_Game_Data._Instance.timer_Game);

		_Manager_2_Sound._Instance.StopSound();
		_Main_Manager_1_Event._Instance.ReturnToMain();
		gameObject.SetActive(false);
	}

	public void Button_ContinueWithAds()
	{
		if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
			return;

		// Once the continue is used up or the bonus offer is showing, this button does nothing.
		if (_Game_Data._Instance._State_Continue == _Game_Data._Enum_State_Continue._2_Finished)
			return;
		if (_Game_Data._Instance._State_Continue == _Game_Data._Enum_State_Continue._3_Bonus)
			return;

		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Gameover", "video continue view");

		StopCoroutine("Coroutine_PlayRewardVideo");
		StartCoroutine("Coroutine_PlayRewardVideo");
	}

	IEnumerator Coroutine_PlayRewardVideo()
	{
		_Manager_6_RewardVideo Reward = _Manager_6_RewardVideo._Instance;

		if (Reward._1_ShowRewardVideo() == false)
			yield break;

		_Main_Manager_1_Event._Instance._Event_Touch_Disable();

		_Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
		// Touch stays disabled while the result is polled each frame until it is no longer No.
		while(RewardResult == _Enum_RewardVideo.No)
		{
			yield return null;

			RewardResult = Reward._2_RewardResult();
		}

		_Main_Manager_1_Event._Instance._Event_Touch_Enable();

		// Any result other than Success shows the cover and leaves the game over in place.
		if (RewardResult != _Enum_RewardVideo.Success)
		{
			Child_Cover.gameObject.SetActive(true);
			yield break;
		}

		// GameState must leave PlayerDead before the pause menu is activated, because its OnEnable
		// closes itself for a dead player; _Event_Continue then starts the three-second countdown.
		_Game_Data._Instance.GameState = _Enum_GameState.No;
		_Game_Data._Instance.timer_Bonus = 0;

		_Manager_2_Sound._Instance.PauseSound();
		_Game_Menu_Pause._Instance.gameObject.SetActive(true);
		_Game_Menu_Pause._Instance._Event_Continue();

		int RandomInt = UnityEngine.Random.Range(1, 11);
		if (RandomInt > 10)
			_Game_Data._Instance._State_Continue = _Game_Data._Enum_State_Continue._2_Finished;
		else
			_Game_Data._Instance._State_Continue = _Game_Data._Enum_State_Continue._3_Bonus;

		// The position is read before DataInit and written back after it, so the player resumes
		// where it was.
		Vector3 Ori = _Game_Data._Instance.Player.Posi_Scaled;
		_Game_Data._Instance.Player.DataInit();
		_Game_Data._Instance.Player.Posi_Scaled = Ori;

		_Game_Manager_2_Arrow._Instance._RemoveAllArrow(true);

		gameObject.SetActive(false);
	}

	public void Button_snsSharing()
	{
		if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
			return;

		GetComponent<_Game_Menu_GameOver_2_snsSharing>()._Sharing();

		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Gameover", "share");

		if (EnableCount_Sharing == false)
			return;
		EnableCount_Sharing = false;

		// Stored in PlayerPrefs, so the count persists between sessions.
		int Number_SharingTime = PlayerPrefs.GetInt("Number_SharingTime", 0);
		PlayerPrefs.SetInt("Number_SharingTime", (Number_SharingTime + 1));
	}

	public void Button_GoogleRanking()
	{
		if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
			return;

		_Manager_3_GooglePlay._Instance._4_Show_Leaderboard();

		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Gameover", "leaderboard");
	}

	public void Button_BonusWithAds()
	{
		if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
			return;

		if (_Game_Data._Instance._State_Continue != _Game_Data._Enum_State_Continue._3_Bonus)
			return;

		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Gameover", "video continue 2 view");

		StopCoroutine("Coroutine_PlayRewardVideo_Bonus");
		StartCoroutine("Coroutine_PlayRewardVideo_Bonus");
	}

	IEnumerator Coroutine_PlayRewardVideo_Bonus()
	{
		_Manager_6_RewardVideo Reward = _Manager_6_RewardVideo._Instance;

		if (Reward._1_ShowRewardVideo() == false)
			yield break;

		_Main_Manager_1_Event._Instance._Event_Touch_Disable();

		_Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
		while (RewardResult == _Enum_RewardVideo.No)
		{
			yield return null;

			RewardResult = Reward._2_RewardResult();
		}

		_Main_Manager_1_Event._Instance._Event_Touch_Enable();

		if (RewardResult == _Enum_RewardVideo.Success)
		{
			_Game_Data._Instance._State_Continue = _Game_Data._Enum_State_Continue._2_Finished;
			// Adds (Bonus_X − 1) times the bonus plus collected stars, e.g. x3 with 4 bonus and 6
			// collected adds 20; _2_Finished then blocks both ad buttons.
			_Data._Instance._AddStar((Bonus_X - 1) * (_Game_Data._Instance.Number_BonusStar + _Game_Manager_3_Item._Instance._Number_getStar));
		}

		Child_Cover.gameObject.SetActive(true);
	}

	public void _Debug_Button_HidePopup()
	{
		// The first call records home; later calls toggle between home and 100 units along
		// negative z.
		if (Debug_Ori_Popup == Vector3.zero)
			Debug_Ori_Popup = transform.position;

		if (Debug_Ori_Popup == transform.position)
		{
			transform.position = Debug_Ori_Popup + Vector3.forward * -100;
		}
		else
		{
			transform.position = Debug_Ori_Popup;
		}
	}
}
