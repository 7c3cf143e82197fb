using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a challenge skin and the challenge that opens it.
/// </summary>
public class _Popup_2_ChallengeSkin : _Popup
{
	public Image Image_Skin;
	// One inactive child per challenge skin, named after the skin index ("0", "10" to "18").
	public Transform Child_Challenge;

	public void _2_Setting(int index_Skin)
	{
		Image_Skin.sprite = _Manager_1_Skin._Instance.Skin_Player[index_Skin].Prefab_Sprite_Idle;

		Child_Challenge.Find(index_Skin.ToString()).gameObject.SetActive(true);
	}
}
