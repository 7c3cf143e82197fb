/*
 * Shows one popup at a time over the canvas. Each _OpenPopup_ method destroys any current popup,
 * builds its prefab and configures it, then calls OpenPopup. The open coroutine blocks touch,
 * grows the popup from 0.1 to full size and polls its _0_GetResult every frame. An exit result
 * closes it; any other result stays in Result until a caller reads it with _2_GetResult_YesNo.
 * Closing shrinks the popup back to 0.1, destroys it and unblocks touch, and the Coroutine field
 * lets only one close run at a time.
 */
using System.Collections;
using UnityEngine;

public class _Main_Manager_3_Popup : _Singleton<_Main_Manager_3_Popup>
{
	// Out_Sources
	Transform canvasTransform;
	public GameObject Prefab_Popup_1_BuySkin, Prefab_Popup_2_BonusStar, Prefab_Popup_3_BonusTime, Prefab_Popup_4_ChallengeSkin,
		Prefab_Popup_5_Agree, Prefab_Popup_6_Exit, Prefab_Popup_7_ChallengeSkin_Open, Prefab_Popup_8_Stage_Open, Prefab_Popup_9_ExitGame;

	// In_MainScene
	public _Enum_Popup_Result Result;
	public GameObject Popup;
	/// <summary>
	/// Chosen once from 10 to 20 while it is 0, since the int Random.Range excludes 21. The same
	/// number is reused by both bonus star popups until it is set back to 0.
	/// </summary>
	public int _Number_RewardStar;
	/// <summary>
	/// True while the popup is growing; the back button handler ignores Escape during that time.
	/// </summary>
	public bool _isOpening;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		canvasTransform = GameObject.Find("Canvas").transform;
	}

	// 초기화
	private void OpenPopup()
	{
		if (Popup == null) return;

		// Clears any result left from the popup just replaced.
		Result = _Enum_Popup_Result._0;
		Popup.transform.SetParent(canvasTransform);
		Popup.transform.SetAsLastSibling();
		Popup.transform.localPosition = Vector3.zero;
		// The 0.1 start scale matches the size at which closing stops.
		Popup.transform.localScale = Vector3.one * 0.1f;

		// A popup still closing was destroyed above, so its close stops here.
		if (Coroutine != null) StopCoroutine(Coroutine);
		Coroutine = null;
		// Stopped by name so a popup replaced mid-open does not keep two handlers running.
		StopCoroutine("Coroutin_OpenPopup_Handler");
		StartCoroutine("Coroutin_OpenPopup_Handler");
	}

	public void _OpenPopup_1_BuySkin(int index_Skin)
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_1_BuySkin);
		Popup.GetComponent<_Popup_1_Agree_2_BuySkin>()._2_Setting(_Manager_1_Skin._Instance.GetSkinValue_Player(index_Skin));
		OpenPopup();
	}
	public void _OpenPopup_2_BonusStar_1_MainScene()
	{
		if (Popup != null) Destroy(Popup);
		if (_Number_RewardStar == 0) _Number_RewardStar = Random.Range(10, 21);
		Popup = Instantiate(Prefab_Popup_2_BonusStar);
		Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);
		Popup.transform.Find("Text_1_MainScen").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_2_BonusStar_2_Skin()
	{
		if (Popup != null) Destroy(Popup);
		if (_Number_RewardStar == 0) _Number_RewardStar = Random.Range(10, 21);
		Popup = Instantiate(Prefab_Popup_2_BonusStar);
		Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>()._3_SetNumber_BonusStar(_Number_RewardStar);
		Popup.transform.Find("Text_2_Skin").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_3_BonusTime(int index_Stage)
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_3_BonusTime);
		Popup.GetComponent<_Popup_1_Agree_1_RewardVideo_1_Time>()._3_SetTimer_RemainTime(index_Stage);
		OpenPopup();
	}
	public void _OpenPopup_4_ChallengeSkin(int index_Skin)
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_4_ChallengeSkin);
		Popup.GetComponent<_Popup_2_ChallengeSkin>()._2_Setting(index_Skin);
		OpenPopup();
	}
	public void _OpenPopup_5_Agree_1_OpenStage()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_5_Agree);
		Popup.transform.Find("Text_1_OpenStage").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_6_1_Fail_RemoveAds()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_6_Exit);
		Popup.transform.Find("Text_1_Fail_RemoveAds").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_6_2_Fail_Restore()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_6_Exit);
		Popup.transform.Find("Text_2_Fail_Restore").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_6_3_Success_Restore()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_6_Exit);
		Popup.transform.Find("Text_3_Success_Restore").gameObject.SetActive(true);
		OpenPopup();
	}
	public void _OpenPopup_7_ChallengeSkin_Open(int index_Skin, bool EnableExit)
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_7_ChallengeSkin_Open);
		_Popup_2_ChallengeSkin_1_Open script = Popup.GetComponent<_Popup_2_ChallengeSkin_1_Open>();
		script._2_Setting(index_Skin);
		if (!EnableExit) script._0_Button_Exit.gameObject.SetActive(false);
		OpenPopup();
	}
	public void _OpenPopup_8_Stage_Open()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_8_Stage_Open);
		OpenPopup();
	}
	public void _OpenPopup_9_ExitGame()
	{
		if (Popup != null) Destroy(Popup);
		Popup = Instantiate(Prefab_Popup_9_ExitGame);
		OpenPopup();
	}

	IEnumerator Coroutin_OpenPopup_Handler()
	{
		_Main_Manager_1_Event._Instance._Event_Touch_Disable();
		// A white BlockTouch shows the touch blocker behind the popup; closing sets it to clear
		// again.
		_Main_Manager_1_Event._Instance.BlockTouch.color = Color.white;
		_isOpening = true;
		// Growth is 3 units per second of scaled time, about 0.3 s from 0.1 to 1, and follows
		// Time.timeScale.
		while (Popup.transform.localScale.x < 1.0f)
		{
			yield return null;
			Popup.transform.localScale += Vector3.one * 3f * Time.deltaTime;
		}
		Popup.transform.localScale = Vector3.one;
		_isOpening = false;

		_Popup Script_Popup = Popup.GetComponent<_Popup>();
		Result = _Enum_Popup_Result._0;

		// The popup is polled each frame until it reports anything other than _0.
		while (Result == _Enum_Popup_Result._0)
		{
			Result = Script_Popup._0_GetResult();

			yield return null;
		}

		// Only an exit closes it here; other results wait in Result for the caller.
		if (Result == _Enum_Popup_Result._1_Exit)
		{
			_3_ClosePopup();
		}
	}

	/// <summary>
	/// Reading the result clears it, so each answer is handed out once.
	/// </summary>
	public _Enum_Popup_Result _2_GetResult_YesNo()
	{
		_Enum_Popup_Result result = Result;
		Result = _Enum_Popup_Result._0;
		return result;
	}
	IEnumerator Coroutine;
	public void _3_ClosePopup()
	{
		// A second close request is ignored while one is shrinking the popup.
		if (Coroutine != null) return;
		if (Popup == null) return;
		Coroutine = Coroutin_ClosePopup_Handler();
		StartCoroutine(Coroutine);
	}
	IEnumerator Coroutin_ClosePopup_Handler()
	{
		// Shrinks at the same 3 per second rate until the scale reaches 0.1.
		while (Popup.transform.localScale.x > 0.1f)
		{
			yield return null;
			Popup.transform.localScale -= Vector3.one * 3f * Time.deltaTime;
		}
		Destroy(Popup);
		_Main_Manager_1_Event._Instance._Event_Touch_Enable();
		_Main_Manager_1_Event._Instance.BlockTouch.color = Color.clear;
		// Clearing the handle allows the next close to start.
		Coroutine = null;
	}
}
