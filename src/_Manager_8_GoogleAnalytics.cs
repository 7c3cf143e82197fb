/*
 * Sends analytics events through a GoogleAnalyticsV4 component assigned in the inspector. Every
 * entry point first asks the connection manager and returns silently when it reports no
 * connection. A session starts in Awake and stops on quit under the same check. One
 * EventHitBuilder is reused for every event, with its category, action and label overwritten
 * before each send. The two play methods read skin, stage, time and star values from _Data and
 * other managers and build label strings from them.
 */
using UnityEngine;

public class _Manager_8_GoogleAnalytics : _Singleton<_Manager_8_GoogleAnalytics> {
	public GoogleAnalyticsV4 Analytics;
	private EventHitBuilder logEvent = new EventHitBuilder();

	protected override void Awake() {
		base.Awake();
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;
		Analytics.StartSession();
	}

	void OnApplicationQuit() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

		Analytics.StopSession();
	}

	public void _LogEvent(string Category, string Action, string Label) {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

		logEvent.SetEventCategory(Category).SetEventAction(Action).SetEventLabel(Label);
		Analytics.LogEvent(logEvent);
	}

	public void _LogEvent_Character_Play() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

			_Manager_1_Skin c = _Manager_1_Skin._Instance;
			string result = "play ";
			int index = _Data._Instance.SkinIndex_Player;
			// Skins 0 and 1 have fixed labels. Any other skin uses its name without the first
			// seven characters, in lower case.
			switch (_Data._Instance.SkinIndex_Player) {
			case 0:
				result += "photo1";
				break;
			case 1:
				result += "photo2";
				break;
			default:
				result += c.Skin_Player[index].Name.Substring(7).ToLower();
				break;
			}
		_LogEvent("Character", "Play", result);

			result = "theme ";
			// A stage index outside 0 to 4 sends the label "theme " with nothing after it.
			switch (_Data._Instance.SkinIndex_Stage) {
			case 0:
				result += "castle";
				break;
			case 1:
				result += "sea";
				break;
			case 2:
				result += "temple";
				break;
			case 3:
				result += "polar";
				break;
			case 4:
				result += "goldMt";
				break;
			}
		_LogEvent("Background", "Play", result);
	}

	public void _LogEvent_Play_Record() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

		_Data _data = _Data._Instance;
		_Game_Data _gameData = _Game_Data._Instance;

		//! Play
		int number_Playing_Game = PlayerPrefs.GetInt("Number_PlayTime", 0) + 1;
		// The play count is raised and saved before the averages are computed, so the divisor
		// includes this play and is never zero.
		PlayerPrefs.SetInt("Number_PlayTime", number_Playing_Game);

		//!	PlayTime
		string PlayingTime = "one play " + ((int)_gameData.timer_Game).ToString() + "s";
		_LogEvent("Play", "One time", PlayingTime);

		//!	Get Star
		string GetStar = "one play " + (_gameData.Number_BonusStar + _Game_Manager_3_Item._Instance._Number_getStar).ToString() + "ea";
		_LogEvent("Play", "One getstar", GetStar);

		//! avg time
		int Total_inSec = _data._GetTotalTime_inSec();
		// Integer division drops the remainder before formatting. For example, 1000 seconds over 3
		// plays gives "avg time 333s".
		string avg_PlayingTime = "avg time " + (Total_inSec / number_Playing_Game).ToString("N0") + "s";
		_LogEvent("Play", "Record avg",avg_PlayingTime);

		//! avg star - ingame
		string getStar_inGame = "avg getstar " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) / number_Playing_Game).ToString("N0") + "ea";
		_LogEvent("Play", "Record avg", getStar_inGame);

		//! avg star - bonus
		string getStar_bonus = "avg timestar " + (PlayerPrefs.GetInt("Number_GetStar_Bonus", 0) / number_Playing_Game).ToString("N0") + "ea";
		_LogEvent("Play", "Record avg", getStar_bonus);

		//!	Total Number
		string totalPlay = "total play " + PlayerPrefs.GetInt("Number_PlayTime", 0).ToString();
		_LogEvent("Play", "Record total", totalPlay);

		//.	Total Time
		int totalHour = _data.TotalTime_Day * 24 + _data.TotalTime_Hour;
		string totalTime = string.Empty;
		if(totalHour < 10) totalTime += "0";
		totalTime = totalTime + totalHour.ToString() + ":";
		if(_data.TotalTime_Min < 10) totalTime += "0";
		totalTime = totalTime + _data.TotalTime_Min.ToString() + ":";
		if(_data.TotalTime_Sec < 10) totalTime += "0";
		totalTime += ((int)_data.TotalTime_Sec).ToString();
		totalTime = "total time " + totalTime;
		_LogEvent("Play", "Record total", totalTime);

		//.	Total Star
		string totalStar = "total star " + (PlayerPrefs.GetInt("Number_GetStar_inGame", 0) + PlayerPrefs.GetInt("Number_GetStar_Bonus", 0)).ToString() + "ea";
		_LogEvent("Play", "Record total", totalStar);
	}
}
