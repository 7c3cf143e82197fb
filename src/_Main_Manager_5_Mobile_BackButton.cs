/*
 * On Escape, closes the topmost open layer. It checks in order: the internet check background, a
 * fully opened popup, the main menu's submenus or an exit prompt, then the game's pause or game
 * over menu, or else opens pause.
 */
using UnityEngine;

public class _Main_Manager_5_Mobile_BackButton : MonoBehaviour
{
	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape)) return;

		if (_Manager_9_CheckInternet._Instance.Background != null && _Manager_9_CheckInternet._Instance.Background.activeSelf)
		{
			// Setting Result to exit lets the internet check manager close its own screen.
			_Manager_9_CheckInternet._Instance.Result = _Enum_Popup_Result._1_Exit;
		}
		else if (_Main_Manager_3_Popup._Instance.Popup != null)
		{
			if (!_Main_Manager_3_Popup._Instance._isOpening)
			{
				// Setting Result lets the popup's open coroutine notice the exit and close it.
				_Main_Manager_3_Popup._Instance.Result = _Enum_Popup_Result._1_Exit;
			}
		}
		else if (_MainScene_1_Data._Instance.gameObject.activeSelf)
		{
			var menus = _Main_Manager_4_Object._Instance;

			if (menus == null) return;

			if (menus._MainScene_Menu_Option.activeSelf)
			{
				menus._MainScene_Menu_Option.GetComponent<_MainScene_3_Option>().MenuExit();
			}
			else if (menus._MainScene_Menu_Skin.activeSelf)
			{
				menus._MainScene_Menu_Skin.GetComponent<_MainScene_Skin_0>().MenuExit();
			}
			else if (menus._MainScene_Menu_Custom.activeSelf)
			{
				menus._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>().MenuExit();
			}
			else
			{
				// Escape does nothing while time is frozen, as during a transition or the
				// tutorial.
				if (Time.timeScale == 0) return;

				_Main_Manager_3_Popup._Instance._OpenPopup_9_ExitGame();
			}
		}
		else
		{
			var menus = _Game_Manager_1_Menu._Instance;

			if (menus == null) return;

			if (menus.Menu_Pause.activeSelf)
			{
				menus.Menu_Pause.GetComponent<_Game_Menu_Pause>()._Continue();
			}
			else if (menus.Menu_GameOver.activeSelf)
			{
				// Escape on the game over menu goes back to the main menu.
				menus.Menu_GameOver.GetComponent<_Game_Menu_GameOver_0>().Button_GoToMain();
			}
			else
			{
				if (Time.timeScale == 0) return;

				// Menu_Pause has initial false
				// It needs..
				menus.Menu_Pause.SetActive(true);
			}
		}
	}
}
