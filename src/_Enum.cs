/// <summary>
/// Whether the player is alive in the current run.
/// </summary>
public enum _Enum_GameState { No = 0, PlayerDead }

/// <summary>
/// A popup's answer: none yet, exit, or agree.
/// </summary>
public enum _Enum_Popup_Result { _0 = 0, _1_Exit, _2_Agree }

/// <summary>
/// A reward video's outcome: none yet, rewarded, failed, or closed without the reward.
/// </summary>
public enum _Enum_RewardVideo { No = 0, Success, Fail, Skip }

/// <summary>
/// The one-shot sounds that _Manager_2_Sound makes.
/// </summary>
public enum PrefabSound { _GameOver_1_HighScoreFail = 0, _GameOver_2_HighScoreSuccess }
