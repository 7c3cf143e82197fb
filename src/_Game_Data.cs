using UnityEngine;

/// <summary>
/// The game view: the run's time, its bonus stars, the player's state and the continue state.
/// </summary>
public class _Game_Data : _Singleton<_Game_Data>
{
	public enum _Enum_State_Continue { _0_None = 0, _1_FreeContinue, _2_Finished, _3_Bonus }

	public _Game_Player_1_Data Player;

	[HideInInspector] public _Enum_GameState GameState;
	[HideInInspector] public _Enum_State_Continue _State_Continue;

	// Seconds survived this run.
	[HideInInspector] public float timer_Game;
	// Seconds toward the next bonus star.
	[HideInInspector] public float timer_Bonus;
	[HideInInspector] public int Number_BonusStar;

	/// <summary>
	/// The timers run on scaled time, so a pause, the tutorial and the game over hold them.
	/// </summary>
	private void Update()
	{
		if (GameState == _Enum_GameState.PlayerDead) return;

		timer_Game += Time.deltaTime;
		timer_Bonus += Time.deltaTime;

		// One bonus star for each full 10 s survived.
		if (timer_Bonus >= 10f)
		{
			timer_Bonus -= 10f;
			Number_BonusStar++;

			_Data._Instance._AddStar(1);

			int CachingBonusStar = PlayerPrefs.GetInt("Number_GetStar_Bonus", 0);
			PlayerPrefs.SetInt("Number_GetStar_Bonus", CachingBonusStar + 1);
		}
	}

	/// <summary>
	/// Starts a run afresh: the player alive at the centre with its skin, no time, no stars, no
	/// continue used, no arrows and no visitor.
	/// </summary>
	public void InitSetting()
	{
		timer_Game = 0;
		timer_Bonus = 0;
		Number_BonusStar = 0;

		GameState = _Enum_GameState.No;
		_State_Continue = _Enum_State_Continue._0_None;

		Player.DataInit();
		Player.SkinSetting();

		_Game_Manager_2_Arrow._Instance._Reset();
		_Game_Manager_3_Item._Instance._Reset();
	}
}
