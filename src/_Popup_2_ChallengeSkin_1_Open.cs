using UnityEngine;

/// <summary>
/// Announces a challenge skin whose challenge is met; agree opens it.
/// </summary>
public class _Popup_2_ChallengeSkin_1_Open : _Popup_2_ChallengeSkin
{
}
