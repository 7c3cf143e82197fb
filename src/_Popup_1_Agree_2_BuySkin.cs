using UnityEngine;

/// <summary>
/// Asks to buy a player skin; agree pays its price in stars.
/// </summary>
public class _Popup_1_Agree_2_BuySkin : _Popup
{
	public _Value Value_Price;

	public void _2_Setting(int price)
	{
		Value_Price._SetValue(price);
	}
}
