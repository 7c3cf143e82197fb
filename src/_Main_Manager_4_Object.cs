/*
 * Holds inspector references to menus, game objects, the joystick and block images, for other
 * managers to read through the singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_4_Object : _Singleton<_Main_Manager_4_Object>
{
	// Out_Sources
	public GameObject _MainScene_Menu_Option, _MainScene_Menu_Shop, _MainScene_Menu_Skin, _MainScene_Menu_Custom, _Game_Menu_Pause, _Game_Menu_GameOver,
		_Game_Posi_Background, _Game_Posi_Background_SelectedSkin, _Game_Field, _Game_Joystick;
	public Image _Main_BlockScene, _Main_BlockTouch;
}
