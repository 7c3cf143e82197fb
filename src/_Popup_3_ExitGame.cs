using UnityEngine;

/// <summary>
/// Asks to leave the game; agree quits it.
/// </summary>
public class _Popup_3_ExitGame : _Popup
{
	public override _Enum_Popup_Result _0_GetResult()
	{
		_Enum_Popup_Result result = base._0_GetResult();

		// Nothing else waits on this popup's answer, so its agree is acted on here.
		if (result == _Enum_Popup_Result._2_Agree) Application.Quit();

		return result;
	}
}
