/*
 * Runs the switch between the main menu and the game scene, and the fades and touch blocking
 * around it. Start shows the menu and hides the game. GameStart freezes time, blocks touch and
 * starts HideButton, which slides the menu buttons off and then swaps the scenes. ReturnToMain and
 * Restart turn on the black BlockScreen and set timer_Fade; Update then fades it out through
 * Event_FadeOut, which restores time and the joystick order when done. All timers run on unscaled
 * time, so they keep going while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_1_Event : _Singleton<_Main_Manager_1_Event>
{
	// Out_Sources
	public Image BlockScreen, BlockTouch;

	// In_MainScene
	private _MainScene_1_Data MainScene;
	private _Game_Data GameScene;
	private GameObject canvas;
	private _Data data;
	/// <summary>
	/// Both reward video timers count down in real seconds in Update and stop at 0, so a positive
	/// value means the wait is still running.
	/// </summary>
	public float timer_Open_RewardVideo;
	public float timer_Open_RewradVideo_Stage;
	public float timer_Fade;
	/// <summary>
	/// Fade length in seconds; timer_Fade / Time_Fade gives the overlay alpha, e.g. a timer of 0.75
	/// gives alpha 0.5.
	/// </summary>
	private float Time_Fade = 1.5f;

	GameObject JoystickPad;
	public GameObject Hierarchy_Tutorial;

	private void Start()
	{
		MainScene = _MainScene_1_Data._Instance;
		GameScene = _Game_Data._Instance;

		MainScene.gameObject.SetActive(true);
		GameScene.gameObject.SetActive(false);

		BlockScreen.enabled = false;

		canvas = GameObject.Find("Canvas");
	}

	private void Update()
	{
		// For Optimiziation
		if (timer_Open_RewardVideo > 0)
		{
			// Unscaled time keeps the countdown running while the game is paused with timeScale 0.
			timer_Open_RewardVideo -= Time.unscaledDeltaTime;
			if (timer_Open_RewardVideo <= 0) timer_Open_RewardVideo = 0;
		}
		if (timer_Open_RewradVideo_Stage > 0)
		{
			timer_Open_RewradVideo_Stage -= Time.unscaledDeltaTime;
			if (timer_Open_RewradVideo_Stage <= 0) timer_Open_RewradVideo_Stage = 0;
		}

		Event_FadeOut();
	}

	void Event_FadeOut()
	{
		// No fade is running unless ReturnToMain or Restart has set timer_Fade.
		if (timer_Fade <= 0) return;

		// Alpha is set before the decrement, so the first frame shows a fully opaque overlay.
		BlockScreen.color = new Color(0, 0, 0, timer_Fade / Time_Fade);

		// The step is multiplied by the value of _Check_IsPaused, so a result of 0 holds the fade
		// where it is.
		timer_Fade -= Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();

		if (timer_Fade <= 0)
		{
			timer_Fade = 0;
			// Ending the fade restores normal time. It also resets the color to opaque black for
			// the next fade and hides the overlay.
			Time.timeScale = 1;
			BlockScreen.color = Color.black;
			BlockScreen.enabled = false;

			_SetJoysticPadOrder_2();

			if (_MainScene_1_Data._Instance.gameObject.activeSelf)
			{
				_MainScene_1_Data._Instance.Update_eMark(true);
			}

			// Fewer than three tutorial steps stored means the tutorial is shown, with time
			// frozen, once the game scene is visible.
			if (PlayerPrefs.GetInt("Number_Tutorial", 0) < 3 && GameScene.gameObject.activeSelf)
			{
				Hierarchy_Tutorial.SetActive(true);
				Time.timeScale = 0;
			}
		}
	}

	/// <summary>
	/// Toggles both block images between the canvas and the game scene. It assumes they share a
	/// parent, so GameStart and ReturnToMain must keep alternating it.
	/// </summary>
	void SetBlocksParent()
	{
		Transform canvas = this.canvas.transform;
		if (BlockScreen.transform.parent == canvas)
		{
			BlockScreen.transform.SetParent(GameScene.transform);
			BlockTouch.transform.SetParent(GameScene.transform);
		}
		else
		{
			BlockScreen.transform.SetParent(canvas);
			BlockTouch.transform.SetParent(canvas);
		}
	}

	public void _SetJoysticPadOrder_Last()
	{
		// The joystick is looked up lazily on first use from the object manager.
		if (JoystickPad == null) JoystickPad = _Main_Manager_4_Object._Instance._Game_Joystick;

		JoystickPad.transform.SetAsLastSibling();
	}
	public void _SetJoysticPadOrder_2()
	{
		if (JoystickPad == null) JoystickPad = _Main_Manager_4_Object._Instance._Game_Joystick;

		JoystickPad.transform.SetSiblingIndex(2); // Order J-1,Panel_Main,Start-2,J-2-3,Panel_Scene-4
	}

	public void GameStart()
	{
		// The 0.5 alpha taken off here is added back in HideButton, so the two steps must stay
		// paired.
		BlockTouch.color -= new Color(0, 0, 0, 0.5f);
		BlockTouch.enabled = true;
		// HideButton runs on unscaled time, so freezing time stops gameplay but not the slide-out.
		Time.timeScale = 0;

		SetBlocksParent();
		_SetJoysticPadOrder_Last();

		// During the transition the joystick sits under the canvas; HideButton moves it back under
		// the game scene.
		JoystickPad.transform.SetParent(canvas.transform);

		// Stopping by name first keeps a second GameStart call from running two slide-outs at
		// once.
		StopCoroutine("HideButton");
		StartCoroutine("HideButton");
		_Manager_8_GoogleAnalytics._Instance._LogEvent_Character_Play();
		_MainScene_1_Data._Instance.Value_HoldStar.transform.parent.gameObject.SetActive(false);
	}

	System.Collections.IEnumerator HideButton()
	{
		// The buttons are found by fixed child index under Button_Option's parent: 0, 2, 3, 5 and
		// 6, with Start under child 4. Reordering those children breaks this.
		Transform Buttons = _MainScene_1_Data._Instance.Button_Option.transform.parent;
		Transform Option = Buttons.GetChild(0);
		Transform Skin = Buttons.GetChild(2);
		Transform Custom = Buttons.GetChild(3);
		Transform RemoveAds = Buttons.GetChild(5);
		Transform RewardVideo = Buttons.GetChild(6);

		// For Optimiziation
		yield return null;
		Vector3 Ori_Option = Option.localPosition;
		Vector3 Ori_Skin = Skin.localPosition;
		Vector3 Ori_Custom = Custom.localPosition;
		Vector3 Ori_RemoveAds = RemoveAds.localPosition;
		Vector3 Ori_RewardVideo = RewardVideo.localPosition;
		Image Title = GameObject.Find("Title").GetComponent<Image>();
		Image Start = Buttons.GetChild(4).GetChild(0).GetComponent<Image>();

		// For Optimiziation
		yield return null;
		// Effect
		float timer = 0.5f;
		// 450 / 0.5 gives 900 units per second, 450 units over the half second at width 1080. The
		// factor 1080 / Screen.width makes it 1350 per second at width 720.
		float Speed = (450.0f / timer) * (1080.0f / Screen.width);
		while (timer > 0)
		{
			// 화면 연출 초당 450를 이동한다.
			float dTime = Time.unscaledDeltaTime * _Data._Instance._Check_IsPaused();
			var movement = Vector3.right * Speed * dTime;
			Option.localPosition -= movement;
			RemoveAds.localPosition -= movement;
			Skin.localPosition += movement;
			Custom.localPosition += movement;
			RewardVideo.localPosition += movement;
			// Alpha drops by dTime / 0.5 each frame, so Title and Start fade out over the same
			// half second as the slide.
			Title.color -= new Color(0, 0, 0, dTime / 0.5f);
			Start.color -= new Color(0, 0, 0, dTime / 0.5f);
			timer -= dTime;

			yield return null;
		}

		// The menu is hidden and the game music started before the game scene is activated and
		// reset with InitSetting.
		MainScene.gameObject.SetActive(false);
		_Manager_2_Sound._Instance.RunBGM_Game();
		GameScene.gameObject.SetActive(true);
		GameScene.InitSetting();

		BlockTouch.color += new Color(0, 0, 0, 0.5f);
		BlockTouch.enabled = false;
		Time.timeScale = 1;

		JoystickPad.transform.SetParent(GameScene.transform);
		_SetJoysticPadOrder_2();

		// Positions and colors go back to their saved values, so the menu looks normal when
		// ReturnToMain shows it again.
		Option.transform.localPosition = Ori_Option;
		Skin.transform.localPosition = Ori_Skin;
		Custom.transform.localPosition = Ori_Custom;
		RemoveAds.localPosition = Ori_RemoveAds;
		RewardVideo.localPosition = Ori_RewardVideo;
		Title.color = Color.white;
		Start.color = Color.white;

		if (PlayerPrefs.GetInt("Number_Tutorial", 0) < 3)
		{
			Hierarchy_Tutorial.SetActive(true);
			Time.timeScale = 0;
		}
	}

	public void ReturnToMain()
	{
		// This starts a fade that Update finishes through Event_FadeOut.
		BlockScreen.enabled = true;
		timer_Fade = Time_Fade;

		MainScene.gameObject.SetActive(true);
		// The game is reset while still active and only then hidden.
		GameScene.InitSetting();
		GameScene.gameObject.SetActive(false);

		Time.timeScale = 1;

		// Puts the block images back under the canvas, undoing the move GameStart made.
		SetBlocksParent();
		System.GC.Collect();
	}

	public void Restart()
	{
		GameScene.InitSetting();
		BlockScreen.enabled = true;
		timer_Fade = Time_Fade;

		// The joystick stays last among its siblings during the fade; Event_FadeOut moves it back
		// to index 2 when the fade ends.
		_SetJoysticPadOrder_Last();
		_Manager_8_GoogleAnalytics._Instance._LogEvent_Character_Play();

		System.GC.Collect();
	}

	public void _Event_Touch_Disable()
	{
		BlockTouch.enabled = true;
	}
	public void _Event_Touch_Enable()
	{
		BlockTouch.enabled = false;
	}
}
