/*
 * Drives the main-menu screen each frame. It refreshes the star counter and hides the remove-ads
 * button once the "Restored" preference exists. It updates the reward-video button's cooldown
 * look. While no option, skin or custom menu is open, it routes touches on the menu buttons in a
 * fixed priority order. Update_eMark turns the skin button's exclamation mark on when a player
 * skin or stage can be opened, and from the home screen it raises one unlock popup for a newly
 * available one. Two coroutines wait on popup answers, and the reward-video one pauses time while
 * the ad plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using AlveZo;

public class _MainScene_1_Data : _Singleton<_MainScene_1_Data>
{
    #region MemberVariable

    /// <summary>
    /// Cached in Start; Update_BonusStar and isOpened_Menu read them every frame, so they must be
    /// set before the first Update.
    /// </summary>
    private _Main_Manager_1_Event mEvent;
    private _Main_Manager_4_Object mObject;

    /// <summary>
    /// Running reward-video coroutine, or null. Check_RewardVideo will not start another while it
    /// is set, and each return path of Coroutine_RewardVideo clears it.
    /// </summary>
    private IEnumerator Coroutine;

    #region SerializeField

    [SerializeField] public _Timer Timer_RewardVideo;

    [SerializeField] public  _Button Button_Option;
    [SerializeField] public _Button Button_Skin;
    [SerializeField] public _Button Button_Custom;

    [SerializeField] public _Button Button_Play;
    [SerializeField] public _Button Button_RemoveAds; // 광고 제거 구매
    [SerializeField] public _Button Button_RewardVideo;

    [SerializeField] public _Value Value_HoldStar; // 재화 : 별
    [SerializeField] public Image ExclamationMark;

    #endregion

    #endregion

    #region SystemMethod
    protected override void Awake()
    {
        base.Awake();
        _Manager_3_GooglePlay._Instance._1_LogIn();
    }

    private void Start()
    {
        // Kept hidden until Update_BonusStar sees a positive cooldown.
        Timer_RewardVideo.gameObject.SetActive(false);
        mEvent = _Main_Manager_1_Event._Instance;
        mObject = _Main_Manager_4_Object._Instance;

        // Home mode, so an unlock popup can open as soon as the scene starts.
        Update_eMark(true);
    }

    /// <summary>
    /// True when any of the three sub-menus is active. Update then skips all main-screen button
    /// handling.
    /// </summary>
    public bool isOpened_Menu()
    {
        bool result = false;

        if (mObject._MainScene_Menu_Option.activeSelf) result = true;
        if (mObject._MainScene_Menu_Skin.activeSelf) result = true;
        if (mObject._MainScene_Menu_Custom.activeSelf) result = true;

        return result;
    }

    private void OnEnable()
    {
        _Manager_2_Sound._Instance.RunBGM_Game();
        Value_HoldStar.transform.parent.gameObject.SetActive(true);
    }

    private void Update()
    {
        // Pushed every frame, so star changes made elsewhere show without an explicit refresh.
        Value_HoldStar._SetValue(_Data._Instance.Number_Star_Display);

        // The "Restored" key is only looked up while the button is still visible; once hidden, it
        // stays hidden from here.
        if (Button_RemoveAds.gameObject.activeSelf)
        {
            if (PlayerPrefs.HasKey("Restored"))
            {
                Button_RemoveAds.gameObject.SetActive(false);
            }
        }

        Update_BonusStar();

        #region Check_Touch

        // Intentionally empty: touches on the main buttons are ignored while a sub-menu covers
        // them.
        if (isOpened_Menu())
        {
           
        }
        else
        {
            if(Button_Custom._CheckTouch())
            {
                _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Photo", "photo tap");
                mObject._MainScene_Menu_Custom.SetActive(true);
            }
            else if (Button_Option._CheckTouch())
            {
                mObject._MainScene_Menu_Option.SetActive(true);
            }
            else if (Button_Play._CheckTouch())
            {
                _Main_Manager_1_Event._Instance.GameStart();
                _Manager_5_Ads._Instance._Check_RemoveAds_Banner();

                _Manager_8_GoogleAnalytics._Instance._LogEvent("Play", "Start", "taptostart");
            }
            else if (Button_RemoveAds._CheckTouch())
            {
                // Without a connection this returns out of Update, which ends only this frame's
                // touch handling.
                if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
                {
                    return;
                }

                PlayerPrefs.SetInt("RestoreButton", 0);

                _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "No Ads", "no ads tap");

                _Main_Manager_3_Popup Popup_ = _Main_Manager_3_Popup._Instance;
                // A false result from the purchase call shows the remove-ads failure popup.
                bool isActive = _Manager_4_IAP._Instance.Purchase_RemoveAds();
                if (isActive == false)
                {
                    Popup_._OpenPopup_6_1_Fail_RemoveAds();
                }
            }
            else 
            {
                // Reached only when custom, option, play and remove-ads were all untouched this
                // frame.
                Check_RewardVideo();

				if (Button_Skin._CheckTouch())
				{
					_Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Menu Character", "character tap");

					mObject._MainScene_Menu_Skin.SetActive(true);
				}
				else
				{
					// Holding the skin button hides the mark. After release, Update_eMark(false)
					// recomputes it without opening any popup.
					if (Button_Skin.isPress)
					{
						ExclamationMark.enabled = false;
					}
					else
					{
						if (ExclamationMark.enabled == false)
						{
							Update_eMark(false);
						}
					}
				}
            }
        }

        #endregion
    }


    /// <summary>
    /// Sets the exclamation mark when any player skin is openable or the next stage's wait time has
    /// run out. It does nothing while the fade timer is positive. With isHome false it stops at the
    /// first openable skin. With isHome true it can open one popup per call: a skin popup takes
    /// precedence over a stage popup.
    /// </summary>
    public void Update_eMark(bool isHome)
    {
        if (_Main_Manager_1_Event._Instance.timer_Fade > 0)
        {
            return;
        }

        int Max = _Manager_1_Skin._Instance.Skin_Player.Length;        
        bool Result = false;
        bool isOpened = false;

        // Scans from the last skin down, so the highest-index qualifying skin gets the popup.
        for (int i = Max - 1; i >= 0; i--)
        {
            if (_Manager_1_Skin._Instance._Check_Enable_Open_Skin(i) == false)
            {
                continue;
            }

            Result = true;

            if (isHome == false)
            {
                break;
            }

            if (isHome)
            {
                // Only index 0 and challenge-range skins can raise a popup; other openable skins
                // just light the mark.
                if(i >= _Manager_1_Skin._Instance._Skin_StartIndex_Challenge || i == 0)
                {
                    // The popup goes to the first unseen qualifying skin in this call. The
                    // isOpened flag keeps later ones from opening a second popup.
                    if (isOpened == false && PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[i].Name + "Old") == false)
                    {
                        isOpened = true;

                        _Main_Manager_3_Popup._Instance._OpenPopup_7_ChallengeSkin_Open(i, false);

                        _Data._Instance._OpenSkin_Player(i);

                        // Restarting by name leaves at most one popup-waiting coroutine running.
                        StopCoroutine("Coroutine_NewSkin_Open");
                        StartCoroutine("Coroutine_NewSkin_Open", i);
                    }

                    // Written for every qualifying openable skin, including those skipped because
                    // a popup already opened. Those skins are marked as seen and never get their
                    // own popup.
                    PlayerPrefs.SetInt(_Manager_1_Skin._Instance.Skin_Player[i].Name + "Old", 0);
                }
                else
                {
                    continue;
                }

               
            }            
        }

        // Stage checks apply only while fewer stages are opened than exist.
        if (_Data._Instance._GetNumber_Opened_Stage() != _Manager_1_Skin._Instance.Skin_Stage.Length)
        {

            if (_Manager_1_Skin._Instance.GetTime_ToOpenStage() <= 0)
            {
                Result = true;

                if (isHome)
                {
                    if (isOpened == false)
                    {
                        // For example, with 3 stages opened the key is "CheckStage_Old3", so each
                        // stage count raises its popup at most once.
                        string Key_Stage_Open = "CheckStage_Old" + _Data._Instance._GetNumber_Opened_Stage().ToString();
                        if (PlayerPrefs.HasKey(Key_Stage_Open) == false)
                        {
                            isOpened = true;

                            _Main_Manager_3_Popup._Instance._OpenPopup_8_Stage_Open();

                            StopCoroutine("Coroutine_NewSkin_Open");
                            // -1 tells the coroutine there is no player skin to select.
                            StartCoroutine("Coroutine_NewSkin_Open", -1);
                        }
                    }

                    // Marked as seen even when a skin popup suppressed the stage popup this call.
                    PlayerPrefs.SetInt("CheckStage_Old" + _Data._Instance._GetNumber_Opened_Stage().ToString(), 0);
                }
            }
        }

        // Assigned only on change, to avoid rewriting the Image state every frame.
        if (ExclamationMark.enabled != Result)
        {
            ExclamationMark.enabled = Result;
        }
    }

    /// <summary>
    /// Waits for any non-_0 yes/no answer, then closes the popup and waits until it is gone. The
    /// skin menu opens whatever the answer was.
    /// </summary>
    private IEnumerator Coroutine_NewSkin_Open(int index_PlayerSkin)
    {
        _Main_Manager_3_Popup Popup = _Main_Manager_3_Popup._Instance;

        _Enum_Popup_Result Choice = _Enum_Popup_Result._0;
        while (Choice == _Enum_Popup_Result._0)
        {
            Choice = Popup._2_GetResult_YesNo();
            yield return null;
        }

        Popup._3_ClosePopup();
        while (Popup.Popup != null)
        {
            yield return null;
        }


        mObject._MainScene_Menu_Skin.SetActive(true);

        // The one-frame wait lets the newly activated skin menu run its start-up callbacks before
        // its selected slot is set.
        yield return null;
        if (index_PlayerSkin != -1)
        {
            mObject._MainScene_Menu_Skin.GetComponent<_MainScene_Skin_0>().Slot_Player.SetIndex_Selected(index_PlayerSkin);
        }
    }
    #endregion

    /// <summary>
    /// Runs every frame before touch handling. A positive cooldown disables and grays the reward
    /// button and shows the countdown; zero or less restores it.
    /// </summary>
    private void Update_BonusStar()
    {
        if (mEvent.timer_Open_RewardVideo > 0)
        {
            Button_RewardVideo.enabled = false;
            Button_RewardVideo.Icon.color = new Color(45.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f, 255.0f / 255.0f);
            Timer_RewardVideo.gameObject.SetActive(true);
            Timer_RewardVideo._SetTimer(mEvent.timer_Open_RewardVideo);
        }
        else
        {
            Button_RewardVideo.enabled = true;
            Button_RewardVideo.Icon.color = Color.white;
            Timer_RewardVideo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Needs a touch and no reward coroutine already running, so repeated taps during the popup or
    /// ad are dropped.
    /// </summary>
    private void Check_RewardVideo()
    {
        if(Button_RewardVideo._CheckTouch() == false)
        {
            return;
        }
        if(Coroutine != null)
        {
            return;
        }

        _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Free star video", "video free tap");

        Coroutine = Coroutine_RewardVideo();
        StartCoroutine(Coroutine);
    }

    /// <summary>
    /// Flow: confirm popup, then the ad, then the reward, then the cooldown. An Exit answer, an ad
    /// that fails to show, or a Fail result ends it without a cooldown. Any other final result
    /// starts the cooldown.
    /// </summary>
    private IEnumerator Coroutine_RewardVideo()
    {
        _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "video star", "tap");

        _Data data = _Data._Instance;

        _Main_Manager_3_Popup Popup = _Main_Manager_3_Popup._Instance;
        Popup._OpenPopup_2_BonusStar_1_MainScene();

        _Enum_Popup_Result Choice = _Enum_Popup_Result._0;
        while (Choice == _Enum_Popup_Result._0)
        {
            Choice = Popup._2_GetResult_YesNo();
            yield return null;
        }

        Popup._3_ClosePopup();
        while (Popup.Popup != null)
        {
            yield return null;
        }

        if(Choice == _Enum_Popup_Result._1_Exit)
        {
            Coroutine = null;
            yield break;
        }
       
        _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Free star video", "video free view");

        _Manager_6_RewardVideo Reward = _Manager_6_RewardVideo._Instance;
        bool Result = Reward._1_ShowRewardVideo();

        if(Result == false)
        {
            Coroutine = null;
            yield break;
        }

        _Main_Manager_1_Event._Instance._Event_Touch_Disable();

        // Time scale 0 freezes scaled-time play during the ad. yield return null still resumes
        // every frame, so polling continues.
        Time.timeScale = 0;
        _Manager_2_Sound._Instance.PauseSound();

		_Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
        while (RewardResult == _Enum_RewardVideo.No)
        {
            // Yields first, so the reward result is first read on the frame after the ad starts.
            yield return null;
            RewardResult = Reward._2_RewardResult();
        }

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();

        Time.timeScale = 1;
        _Manager_2_Sound._Instance.PauseSound();

        if (RewardResult == _Enum_RewardVideo.Fail)
        {
            Coroutine = null;
            yield break;
        }
        
        if(RewardResult == _Enum_RewardVideo.Success)
        {
            // The star amount comes from the popup and is zeroed, so it cannot be granted twice.
            data._AddStar(Popup._Number_RewardStar);
            Popup._Number_RewardStar = 0;
        }
        
        // Grays the button immediately instead of waiting for the next Update_BonusStar.
        Button_RewardVideo.enabled = false;
        Button_RewardVideo.Icon.color = new Color(45.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f, 255.0f / 255.0f);
        mEvent.timer_Open_RewardVideo = 180;// 3분
        Timer_RewardVideo.gameObject.SetActive(true);

        Coroutine = null;
    }
}
