/*
 * Pause menu singleton that starts hidden and freezes time on enable unless the player is dead. On
 * continue it runs a 3-2-1 countdown in unscaled time, then restores time scale and hides itself.
 * Touches on Continue or the outside area request a continue; continue and Go To Main are ignored
 * while the countdown runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Game_Menu_Pause : _Singleton<_Game_Menu_Pause>
{
	public _Button Button_GoToMain;
	public _Button Button_Continue;

	public _Button OutSide;
	public GameObject InSide;

	public Sprite sprite_Countdonw_3;
	public Sprite sprite_Countdonw_2;
	public Sprite sprite_Countdonw_1;
	public Image Child_Countdown;

	float timer_Continue;

	public void _Continue()
	{
		if (timer_Continue > 0)
			return;

		_Event_Continue();
	}

	protected override void Awake()
	{
		base.Awake();
		// The singleton is registered before the object is hidden.
		gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		if (_Game_Data._Instance.GameState != _Enum_GameState.PlayerDead)
		{
			Time.timeScale = 0;

			Child_Countdown.enabled = false;

			_Manager_2_Sound._Instance.PauseSound();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (timer_Continue > 0)
		{
			// Unscaled time is needed because timeScale is 0; each step is multiplied by
			// _Check_IsPaused's return value.
			timer_Continue -= Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();

			if (timer_Continue > 2)
			{
				Child_Countdown.sprite = sprite_Countdonw_3;
				Child_Countdown.SetNativeSize();
				// Each digit shrinks over its second, e.g. "3" goes from (3 − 1.9) × 1.4 = 1.54 to
				// 0.14, and fades over its last half second, alpha 0.5 at 2.25.
				Child_Countdown.transform.localScale = Vector3.one * (timer_Continue - 1.9f) * 1.4f;
				if (timer_Continue <= 2.5f)
					Child_Countdown.color = new Color(1, 1, 1, ((timer_Continue - 2) / 0.5f));
				else
					Child_Countdown.color = Color.white;
			}
			else if (timer_Continue > 1)
			{
				Child_Countdown.sprite = sprite_Countdonw_2;
				Child_Countdown.SetNativeSize();
				Child_Countdown.transform.localScale = Vector3.one * (timer_Continue - 0.9f) * 1.4f;
				if (timer_Continue <= 1.5f)
					Child_Countdown.color = new Color(1, 1, 1, (((timer_Continue - 1) / 0.5f)));
				else
					Child_Countdown.color = Color.white;
			}
			else
			{
				Child_Countdown.sprite = sprite_Countdonw_1;
				Child_Countdown.SetNativeSize();
				Child_Countdown.transform.localScale = Vector3.one * (timer_Continue + 0.1f) * 1.4f;
				if (timer_Continue <= 0.5f)
					Child_Countdown.color = new Color(1, 1, 1, (timer_Continue / 0.5f));
				else
					Child_Countdown.color = Color.white;
			}

			if (timer_Continue <= 0)
			{
				// Clamping to zero lets continue and Go To Main touches work again.
				timer_Continue = 0;
				Time.timeScale = 1;

				InSide.SetActive(true);
				_Main_Manager_1_Event._Instance._SetJoysticPadOrder_2();

				Child_Countdown.enabled = false;
				_Manager_2_Sound._Instance.PauseSound();

				gameObject.SetActive(false);
			}
		}

		Check_GoToMain();

		if (Button_Continue._CheckTouch() == true)
		{
			_Continue();
		}
		else if (OutSide._CheckTouch() == true)
		{
			_Continue();
		}
	}

	void Check_GoToMain()
	{
		if (Button_GoToMain._CheckTouch() == false)
			return;

		if (timer_Continue > 0)
			return;

		_Main_Manager_1_Event._Instance.ReturnToMain();

		_Manager_2_Sound._Instance.StopSound();
		_Manager_2_Sound._Instance.RunBGM_Game();

		_Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Homebutton", "home pause");
		gameObject.SetActive(false);
	}

	public void _Event_Continue()
	{
		// Also called directly by the game-over reward flow.
		timer_Continue = 3;
		InSide.SetActive(false);
		Child_Countdown.enabled = true;
		_Main_Manager_1_Event._Instance._SetJoysticPadOrder_Last();
	}
}
