/*
 * Holds the player's saved settings and progress as public fields. Start loads them from
 * PlayerPrefs, and each setter writes its change straight back. The open methods record ownership
 * that the select methods then check, and opening a skin also logs an analytics event and
 * refreshes the main scene's mark when that scene's data instance exists. Gained stars feed a
 * display count that Update moves toward the real count over time. Play time is kept as day, hour,
 * minute and second fields that _RecordTime carries upward.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class _Data : _Singleton<_Data> {
	[HideInInspector]public SystemLanguage UserLanguage;

	[HideInInspector]public int SkinIndex_Player;
	[HideInInspector]public int SkinIndex_Stage;
	[HideInInspector]public bool[] HaveSkin_Stage;

	[HideInInspector]public bool Enable_Effect;
	[HideInInspector]public bool Enable_BGM;

	[HideInInspector]public float Score_High;
	[HideInInspector]public float Score_Last;

	[HideInInspector]public int Number_Star;
	[HideInInspector]public int Number_Star_Display;

	[HideInInspector]public int TotalTime_Day;
	[HideInInspector]public int TotalTime_Hour;
	[HideInInspector]public int TotalTime_Min;
	[HideInInspector]public float TotalTime_Sec;

	[HideInInspector] public int Number_BonusTime_toOpenStage;
	public int StageTimeBonus1;
	public int StageTimeBonus2;
	public int StageTimeBonus3;
	public int StageTimeBonus4;

	protected override void Awake() {
		base.Awake();

		// This runs in Awake, so the frame-rate cap is in place before any Start method runs.
		Application.targetFrameRate = 60;
	}

	void Start() {
		// English is set first so that any system language other than the four checked below falls
		// back to it.
		_SetLanguage(SystemLanguage.English);
		if(Application.systemLanguage == SystemLanguage.Korean) _SetLanguage(SystemLanguage.Korean);
		else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) _SetLanguage(SystemLanguage.ChineseSimplified);
		else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) _SetLanguage(SystemLanguage.ChineseTraditional);
		else if(Application.systemLanguage == SystemLanguage.Japanese) _SetLanguage(SystemLanguage.Japanese);

		// With no saved key, the player skin defaults to index 2, which the lines below always
		// mark as owned.
		SkinIndex_Player = PlayerPrefs.GetInt("SkinIndex_Player",2);
		SkinIndex_Stage = PlayerPrefs.GetInt("SkinIndex_Stage",0);

		Enable_Effect = true;
		if(PlayerPrefs.GetInt("Enable_Effect",1) == 0) Enable_Effect = false;
		Enable_BGM = true;
		if(PlayerPrefs.GetInt("Enable_BGM",1) == 0) Enable_BGM = false;

		Score_High = PlayerPrefs.GetFloat("Score_High", 0);
		Score_Last = 0;

		_Manager_1_Skin Skin = _Manager_1_Skin._Instance;
		// The ownership keys for player skins 1 and 2 are written on every start.
		// _SetSkinIndex_Player tests only whether a key exists, so the stored value 0 does not
		// matter and these two skins are always selectable.
		PlayerPrefs.SetInt(Skin.Skin_Player[1].Name, 0);
		PlayerPrefs.SetInt(Skin.Skin_Player[2].Name, 0);

		// The array length follows the stage skin list. Stage 0 is always owned. Stage i counts as
		// owned when the key "HaveSkin_Stage" plus i exists, whatever its value; for example,
		// stage 3 checks "HaveSkin_Stage3".
		HaveSkin_Stage = new bool[Skin.Skin_Stage.Length];
		HaveSkin_Stage[0] = true;
		for(int i = 1; i < HaveSkin_Stage.Length; ++i) {
			string str = "HaveSkin_Stage" + i.ToString();
			HaveSkin_Stage[i] = false;
			if(PlayerPrefs.HasKey(str) )	HaveSkin_Stage[i] = true;
		}

		Number_Star = PlayerPrefs.GetInt("Number_Star", 0);
		Number_Star_Display = Number_Star;
		TotalTime_Day = PlayerPrefs.GetInt("TotalTime_Day", 0);
		TotalTime_Hour = PlayerPrefs.GetInt("TotalTime_Hour", 0);
		TotalTime_Min = PlayerPrefs.GetInt("TotalTime_Min", 0);
		TotalTime_Sec = PlayerPrefs.GetFloat("TotalTime_Sec", 0);

		StageTimeBonus1 = PlayerPrefs.GetInt("StageTimeBonus1", 0);
		StageTimeBonus2 = PlayerPrefs.GetInt("StageTimeBonus2", 0);
		StageTimeBonus3 = PlayerPrefs.GetInt("StageTimeBonus3", 0);
		StageTimeBonus4 = PlayerPrefs.GetInt("StageTimeBonus4", 0);
	}

		/// <summary>
		/// This is the multiplier _Check_IsPaused returns. A pause event sets it to 0, and
		/// _Check_IsPaused sets it back to 1.
		/// </summary>
		float PauseValue = 1f;

	List<_Image> listImage_Language = new List<_Image>();
	public void _SetLanguage(SystemLanguage language) {
		// The image list is filled once, and only while the main scene's data instance exists. If
		// the scan finds no language images, the list stays empty and the scan runs again on the
		// next call.
		if (listImage_Language.Count == 0 && _MainScene_1_Data._Instance != null) {
			_Image[] list = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];
			for (int i = 0; i < list.Length; ++i) {
				if(list[i].Type == _Image.Type_Skin.Language)
					listImage_Language.Add(list[i]);
			}
		}

		UserLanguage = language;
		// Image indices are Korean 0, English 1, ChineseSimplified 2, ChineseTraditional 3 and
		// Japanese 4. Any other language gets index 0, but UserLanguage still stores the value
		// passed in.
		int index = 0;
		if (language == SystemLanguage.Korean) index = 0;
		else if (language == SystemLanguage.English) index = 1;
		else if (language == SystemLanguage.ChineseSimplified) index = 2;
		else if (language == SystemLanguage.ChineseTraditional) index = 3;
		else if (language == SystemLanguage.Japanese) index = 4;

		for (int i = 0; i < listImage_Language.Count; ++i) {
			listImage_Language[i]._SetImage(index);
		}
	}

	public bool _SetSkinIndex_Player(int index) {
		_Manager_1_Skin Skin = _Manager_1_Skin._Instance;

		// With 5 skins, index 5 and index -2 are rejected, and index 3 needs the key named by skin
		// 3. Index -1 passes all three checks and is stored without any ownership key.
		if (index > Skin.Skin_Player.Length - 1) return false;
		else if ( index >= 0 && (!PlayerPrefs.HasKey(Skin.Skin_Player[index].Name)) ) return false;
		else if (index < -1) return false;

		SkinIndex_Player = index;
		PlayerPrefs.SetInt("SkinIndex_Player", index);
		return true;
	}

	public bool _SetSkinIndex_Stage(int index) {
		if (index > HaveSkin_Stage.Length - 1) return false;
		else if (!HaveSkin_Stage[index]) return false;

		SkinIndex_Stage = index;
		PlayerPrefs.SetInt("SkinIndex_Stage", index);
		return true;
	}

	/// <summary>
	/// Unlocking writes the skin's name as a key, which is what _SetSkinIndex_Player later tests
	/// for. Index 0 logs the theme "Photo2". Any other logged index uses its name minus the first
	/// seven characters. Indices 1 and 2 log nothing.
	/// </summary>
	public bool _OpenSkin_Player(int index) {
		_Manager_1_Skin Skin = _Manager_1_Skin._Instance;

		if (index > Skin.Skin_Player.Length - 1) return false;

		PlayerPrefs.SetInt(Skin.Skin_Player[index].Name, 0);

		if(index != 1 && index != 2){
			string theme = string.Empty;
			if(index == 0) theme = "Photo2";
			else theme = _Manager_1_Skin._Instance.Skin_Player[index].Name.Substring(7);
			_Manager_8_GoogleAnalytics._Instance._LogEvent("Character", "open"+theme, "yes " + theme.ToLower());
		}

		if(_MainScene_1_Data._Instance != null) _MainScene_1_Data._Instance.Update_eMark(false);

		return true;
	}

	public bool _OpenSkin_Stage(int index) {
		if (index > HaveSkin_Stage.Length - 1) return false;

		HaveSkin_Stage[index] = true;
		// Every stage unlock resets this saved counter to 0.
		PlayerPrefs.SetInt("Number_RewardVideo_BackgrounOpenTimeBonus", 0);
		string str = "HaveSkin_Stage" + index.ToString();
		// The stored value is the key itself. Start checks only whether the key exists.
		PlayerPrefs.SetString(str, str);

		// Indices other than 1 to 4 unlock without logging an event.
		switch (index) {
		case 1:
			_Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme open", "yes sea");
			break;
		case 2:
			_Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme open", "yes temple");
			break;
		case 3:
			_Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme open", "yes polar");
			break;
		case 4:
			_Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme open", "yed goldMt");
			break;
		}

		if(_MainScene_1_Data._Instance != null) _MainScene_1_Data._Instance.Update_eMark(false);

		return true;
	}

	public bool _Turn_Effect() {
		if (Enable_Effect == false) {
			Enable_Effect = true;
			PlayerPrefs.SetInt("Enable_Effect", 1);
		} else {
			Enable_Effect = false;
			PlayerPrefs.SetInt("Enable_Effect", 0);
		}
		return Enable_Effect;
	}

	public bool _Turn_BGM() {
		if (Enable_BGM == false) {
			Enable_BGM = true;
			PlayerPrefs.SetInt("Enable_BGM", 1);
		} else {
			Enable_BGM = false;
			PlayerPrefs.SetInt("Enable_BGM", 0);
		}
		return Enable_BGM;
	}

	/// <summary>
	/// The last score is recorded even when it is not a new best. A score equal to the high score
	/// does not replace it.
	/// </summary>
	public bool _SetScore(float score) {
		Score_Last = score;
		if ( score <= Score_High) return false;

		Score_High = score;
		PlayerPrefs.SetFloat("Score_High", score);
		return true;
	}

	/// <summary>
	/// Number_Star_Total only grows here and is not reduced by _CostStar. The display count catches
	/// up gradually in update_DisplayNumber.
	/// </summary>
	public void _AddStar(int star) {
		Number_Star = Number_Star + star;
		PlayerPrefs.SetInt("Number_Star", Number_Star);

		int totalStar = PlayerPrefs.GetInt("Number_Star_Total", 0);
		PlayerPrefs.SetInt("Number_Star_Total", totalStar + star);
	}

	/// <summary>
	/// When stars are spent, the display count is at or above the new total, so the next Update
	/// snaps it down at once.
	/// </summary>
	public bool _CostStar(int star) {
		if (star > Number_Star) return false;

		Number_Star = Number_Star - star;
		PlayerPrefs.SetInt("Number_Star", Number_Star);
		return true;
	}

	/// <summary>
	/// The seconds are cast to int before dividing, so whole minutes carry over. For example, 50
	/// stored plus 75 added gives 125, so 2 minutes are added and 5 seconds remain. Each larger
	/// unit is saved only in the branch where it changed.
	/// </summary>
	public void _RecordTime(float sec) {
		TotalTime_Sec += sec;

		if(TotalTime_Sec >= 60.0f) {
			int addMin = (int)TotalTime_Sec / 60;
			TotalTime_Sec = TotalTime_Sec - (addMin * 60.0f);
			TotalTime_Min += addMin;

			if (TotalTime_Min >= 60) {
				TotalTime_Hour += (TotalTime_Min / 60);
				TotalTime_Min = TotalTime_Min % 60;

				if( TotalTime_Hour >= 24) {
					TotalTime_Day += (TotalTime_Hour / 24);
					TotalTime_Hour = TotalTime_Hour % 24;
					PlayerPrefs.SetInt("TotalTime_Day", TotalTime_Day);
				}
				PlayerPrefs.SetInt("TotalTime_Hour", TotalTime_Hour);
			}
			PlayerPrefs.SetInt("TotalTime_Min", TotalTime_Min);
		}
		PlayerPrefs.SetFloat("TotalTime_Sec", TotalTime_Sec);
	}

	/// <summary>
	/// The total is in whole seconds, and any fraction is dropped. For example, 1 day, 2 hours, 3
	/// minutes and 4.9 seconds gives 86400 + 7200 + 180 + 4 = 93784.
	/// </summary>
	public int _GetTotalTime_inSec() {
		int result = 0;
		result += (int)TotalTime_Sec;
		result += TotalTime_Min * 60;
		result += TotalTime_Hour * 60 * 60;
		result += TotalTime_Day * 60 * 60 * 24;
		return result;
	}

	/// <summary>
	/// The counter is chosen by how many stages are owned, stage 0 included. One unlocked stage
	/// plus stage 0 gives a count of 2, which increments StageTimeBonus2. Counts outside 1 to 4
	/// change nothing.
	/// </summary>
	public void _AddNumber_Number_BonusTime_toOpenStage() {
		switch (_GetNumber_Opened_Stage()) {
		case 1:
			++StageTimeBonus1;
			PlayerPrefs.SetInt("StageTimeBonus1", StageTimeBonus1);
			break;
		case 2:
			++StageTimeBonus2;
			PlayerPrefs.SetInt("StageTimeBonus2", StageTimeBonus2);
			break;
		case 3:
			++StageTimeBonus3;
			PlayerPrefs.SetInt("StageTimeBonus3", StageTimeBonus3);
			break;
		case 4:
			++StageTimeBonus4;
			PlayerPrefs.SetInt("StageTimeBonus4", StageTimeBonus4);
			break;
		}
	}

	public int _GetNumber_Opened_Stage() {
		int result = 0;
		for (int i = 0; i < HaveSkin_Stage.Length; ++i) {
			if (HaveSkin_Stage[i]) result++;
		}
		return result;
	}

	private float timer_Display;
	void Update() {
		update_DisplayNumber();
	}

	/// <summary>
	/// Each 0.1 of accumulated timer adds one star to the display. The rate grows with the gap:
	/// with 20 stars to go it is 3 per second, so at 60 fps the timer rises about 0.05 per frame,
	/// giving one star every two frames. Overshooting the real count is clamped at the top on the
	/// next frame.
	/// </summary>
	void update_DisplayNumber() {
		if(Number_Star_Display >= Number_Star) {
			Number_Star_Display = Number_Star;
			timer_Display = 0;
			return;
		}

		timer_Display += (1f + (Number_Star - Number_Star_Display) / 10f) * Time.unscaledDeltaTime * _Check_IsPaused();

		if(timer_Display < 0.1f) return;

		// All whole tenths are added at once. The loop below catches a leftover tenth when float
		// rounding makes the cast fall short, for example 0.3 times 10 becoming 2.
		int int_timer = (int)(timer_Display * 10f);
		if(int_timer != 0) {
			timer_Display -= 0.1f * int_timer;
			Number_Star_Display += int_timer;
		}

		while(timer_Display >= 0.1f) {
			timer_Display -= 0.1f;
			++Number_Star_Display;
		}
	}

	/// <summary>
	/// A frame longer than 0.1 seconds returns 0, so a resume or hitch does not jump the count.
	/// After a pause ends, the stored 0 is still returned once, and only then is PauseValue reset
	/// to 1.
	/// </summary>
	public float _Check_IsPaused() {
		if (Time.unscaledDeltaTime > 0.1f) return 0f;

		float result = PauseValue;
		if (!isPause) PauseValue = 1.0f;
		return result;
	}

		private bool isPause;
		void OnApplicationPause(bool Pause) {
			// In the editor, pause events are ignored, so PauseValue stays at 1.
			if(Application.isEditor) return;
			isPause = Pause;
			if(isPause) PauseValue = 0;
		}
}
