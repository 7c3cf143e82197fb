using UnityEngine;

/// <summary>
/// A popup's exit and agree buttons; its opener polls _0_GetResult each frame for the answer.
/// </summary>
public class _Popup : MonoBehaviour
{
	public _Button _0_Button_Exit;
	// Left empty on popups that only have an exit button.
	public _Button _0_Button_Agree;

	public virtual _Enum_Popup_Result _0_GetResult()
	{
		if (_0_Button_Exit._CheckTouch()) return _Enum_Popup_Result._1_Exit;
		if (_0_Button_Agree != null && _0_Button_Agree._CheckTouch()) return _Enum_Popup_Result._2_Agree;

		return _Enum_Popup_Result._0;
	}
}
