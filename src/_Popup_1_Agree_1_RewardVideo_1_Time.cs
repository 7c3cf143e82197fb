using UnityEngine;

/// <summary>
/// Offers to cut a locked stage's wait for a reward video; agree plays the video.
/// </summary>
public class _Popup_1_Agree_1_RewardVideo_1_Time : _Popup
{
	public _Timer Timer_RemainTime;

	public void _3_SetTimer_RemainTime(int index_Stage)
	{
		// Stages open one after another on one countdown, so the time left is the same for any
		// locked stage.
		Timer_RemainTime._SetTimer(_Manager_1_Skin._Instance.GetTime_ToOpenStage());
	}
}
