using UnityEngine;

/// <summary>
/// Offers bonus stars for a reward video; agree plays the video.
/// </summary>
public class _Popup_1_Agree_1_RewardVideo_2_Star : _Popup
{
	public _Value Value_BonusStar;

	public void _3_SetNumber_BonusStar(int number)
	{
		Value_BonusStar._SetValue(number);
	}
}
