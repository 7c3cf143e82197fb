/*
 * Runs the skin-selection menu, which has one carousel of player skins and one of stage skins. On
 * opening, the panel scales up while touch is blocked. After that, each frame refreshes the star
 * display, lights arrow marks that point toward skins that can be unlocked, and turns a tap on a
 * locked slot into a popup coroutine that unlocks by challenge, by stars or through a reward
 * video. index_selected_Player and index_selected_Stage cache the selection the marks were
 * computed for, and any unlock resets them to -1 to force a recount. MenuExit shrinks and
 * deactivates the panel, and OnDisable then stores the chosen skins and applies them to the
 * background.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Skin_0 : MonoBehaviour
{
    public _Value Star_Hold;
    public _MainScene_Skin_1_SelectSkin Slot_Player;
    public _Button Button_Slot_Player_Next, Button_Slot_Player_Prev;
    public _MainScene_Skin_1_SelectSkin Slot_Stage;
    public _Button Button_Slot_Stage_Next, Button_Slot_Stage_Prev;
    public _Button Button_GoBack;





    /// <summary>
    /// -1 never equals a real slot index, so the next Update always recomputes the arrow marks for
    /// whatever slot is selected.
    /// </summary>
    private int index_selected_Player = -1, index_selected_Stage = -1;
    /// <summary>
    /// True while the open or exit scale animation runs; MenuExit ignores calls while it is set, so
    /// an exit cannot cut into either animation.
    /// </summary>
    private bool checkCor = false;
    public Image Image_ExcMark_Player_Next, Image_ExcMark_Player_Prev;
    public Image Image_ExcMark_Stage_Next, Image_ExcMark_Stage_Prev;


    /// <summary>
    /// Panel scale when closed and when fully open; both animations run between these two values.
    /// </summary>
    private float Scale_0 = 0.01f, Scale_1 = 0.9f;






    /// <summary>
    /// Resets the cached selections so the marks are recomputed against the current slots, then
    /// restarts the open animation. StopAllCoroutines also ends any popup flow left over from an
    /// earlier visit.
    /// </summary>
    void OnEnable()
    {
        _MainScene_Custom_0 custom = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
        custom._Setting();
        index_selected_Player = index_selected_Stage = -1;
        _MainScene_1_Data._Instance.Update_eMark(false);

        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuOpen");
    }

    /// <summary>
    /// Lights the next or prev arrow mark of the player carousel when some skin that can be opened
    /// lies nearer in that direction around the ring; the work is skipped while the selected slot
    /// is unchanged.
    /// </summary>
    private void Check_NearExcMark_Player()
    {
        if (index_selected_Player == Slot_Player.index_Selected)
        {
            return;
        }
        index_selected_Player = Slot_Player.index_Selected;

        _Manager_1_Skin manager = _Manager_1_Skin._Instance;
        int size = manager.Skin_Player.Length;
        bool CheckDraw_Prev = false;
        // Neighbours wrap around the ends: with 10 skins and slot 0 selected, index_Prev is 9 and
        // index_Next is 1.
        int index_Prev = index_selected_Player - 1;
        if (index_Prev < 0) index_Prev += size;
        bool CheckDraw_Next = false;
        int index_Next = index_selected_Player + 1;
        if (index_Next >= size) index_Next -= size;


        // With no selection both marks stay off.
        if (index_selected_Player != -1)
        {
            for (int i = 0; i < size; i++)
            {
                // Once both marks are on, no further skin can change the outcome.
                if (CheckDraw_Next && CheckDraw_Prev) break;
                if (manager._Check_Enable_Open_Skin(i) == false) continue;
                // The selected skin and its two direct neighbours are never counted as candidates.
                if (i == index_Prev) continue;
                if (i == index_Next) continue;
                if (i == index_selected_Player) continue;


                // result is the backward distance and size - result the forward distance around
                // the ring; the shorter way lights its mark and a tie lights both. With 10 skins,
                // selected 8 and candidate 2: result 6 against 4, so only Next is lit.
                if (i < index_selected_Player)
                {
                    int result = index_selected_Player - i;
                    if (result <= (size - result))
                    {
                        CheckDraw_Prev = true;
                    }
                    if (result >= (size - result))
                    {
                        CheckDraw_Next = true;
                    }
                }
                else if (i > index_selected_Player)
                {
                    // Mirror of the case above, with result as the forward distance: 10 skins,
                    // selected 2, candidate 8 gives 6 against 4, so only Prev is lit.
                    int result = i - index_selected_Player;
                    if (result <= (size - result))
                    {
                        CheckDraw_Next = true;
                    }
                    if (result >= (size - result))
                    {
                        CheckDraw_Prev = true;
                    }
                }
            }
        }

        Image_ExcMark_Player_Next.enabled = CheckDraw_Next;
        Image_ExcMark_Player_Prev.enabled = CheckDraw_Prev;
    }
    /// <summary>
    /// Same ring search as the player version, but candidates are stages not yet owned, and they
    /// count only while GetTime_ToOpenStage() is zero or less.
    /// </summary>
    private void Check_NearExcMark_Stage()
    {
        if (index_selected_Stage == Slot_Stage.index_Selected)
        {
            return;
        }
        index_selected_Stage = Slot_Stage.index_Selected;

        _Manager_1_Skin manager = _Manager_1_Skin._Instance;
        int size = manager.Skin_Stage.Length;
        bool CheckDraw_Prev = false;
        int index_Prev = index_selected_Stage - 1;
        if (index_Prev < 0) index_Prev += size;
        bool CheckDraw_Next = false;
        int index_Next = index_selected_Stage + 1;
        if (index_Next >= size) index_Next -= size;


        if (index_selected_Stage != -1)
        {
            for (int i = 0; i < size; i++)
            {
                if (CheckDraw_Next && CheckDraw_Prev) break;
                if (_Data._Instance.HaveSkin_Stage[i]) continue;
                // This test does not depend on i, so while the open timer is still positive no
                // stage lights a mark.
                if (manager.GetTime_ToOpenStage() > 0) continue;
                if (i == index_Prev) continue;
                if (i == index_Next) continue;
                if (i == index_selected_Stage) continue;


                if (i < index_selected_Stage)
                {
                    int result = index_selected_Stage - i;
                    if (result <= (size - result))
                    {
                        CheckDraw_Prev = true;
                    }
                    if (result >= (size - result))
                    {
                        CheckDraw_Next = true;
                    }
                }
                else if (i > index_selected_Stage)
                {
                    int result = i - index_selected_Stage;
                    if (result <= (size - result))
                    {
                        CheckDraw_Next = true;
                    }
                    if (result >= (size - result))
                    {
                        CheckDraw_Prev = true;
                    }
                }
            }
        }

        Image_ExcMark_Stage_Next.enabled = CheckDraw_Next;
        Image_ExcMark_Stage_Prev.enabled = CheckDraw_Prev;
    }





    /// <summary>
    /// Grows _Prefab_Base from Scale_0 to Scale_1 over 0.2 seconds with touch disabled; the rate is
    /// (0.9 - 0.01) / 0.2 = 4.45 scale units per second.
    /// </summary>
    private IEnumerator Coroutine_MenuOpen()
    {
        checkCor = true;

        _Main_Manager_1_Event._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        GameObject Base = transform.Find("_Prefab_Base").gameObject;
        Base.transform.localScale = Vector3.one * Scale_0;
        float Value = (Scale_1 - Scale_0) / timer;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
            // The step is applied after the yield, so the last frame can overshoot; the assignment
            // after the loop snaps the scale to exactly Scale_1.
            Base.transform.localScale += Vector3.one * Value * Time.deltaTime;
        }
        Base.transform.localScale = Vector3.one * Scale_1;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();

        checkCor = false;
        yield break;
    }
    /// <summary>
    /// Starts the closing animation unless an open or exit animation is already running; stopping
    /// all coroutines also ends any popup flow in progress.
    /// </summary>
    public void MenuExit()
    {
        if (checkCor) return;

        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuExit");
    }
    /// <summary>
    /// Mirror of the open animation that shrinks the panel back to Scale_0. Touch is re-enabled
    /// before the object deactivates itself, which triggers OnDisable.
    /// </summary>
    private IEnumerator Coroutine_MenuExit()
    {
        checkCor = true;

        _Main_Manager_1_Event._Instance._Event_Touch_Disable();

        float timer = 0.2f;
        GameObject Base = transform.Find("_Prefab_Base").gameObject;
        Base.transform.localScale = Vector3.one * Scale_1;
        float Value = (Scale_1 - Scale_0) / timer;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
            Base.transform.localScale -= Vector3.one * Value * Time.deltaTime;
        }
        Base.transform.localScale = Vector3.one * Scale_0;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();

        gameObject.SetActive(false);
        checkCor = false;
        yield break;
    }




    /// <summary>
    /// Commits the slots on screen. A player skin is stored only if a PlayerPrefs key named after
    /// it exists, and a stage only if HaveSkin_Stage marks it owned; otherwise the earlier choice
    /// stays. The background manager then applies the stored skins.
    /// </summary>
    void OnDisable()
    {
        _Manager_1_Skin manager = _Manager_1_Skin._Instance;
        _Data data = _Data._Instance;

        if (PlayerPrefs.HasKey(manager.Skin_Player[Slot_Player.index_Selected].Name))
        {
            data._SetSkinIndex_Player(Slot_Player.index_Selected);
        }
        if (data.HaveSkin_Stage[Slot_Stage.index_Selected])
        {
            data._SetSkinIndex_Stage(Slot_Stage.index_Selected);
        }

        _Main_Manager_2_Background manager_Skin = _Main_Manager_2_Background._Instance;
        manager_Skin.SetSkin_Player();
        manager_Skin.SetSkin_BG();

        Slot_Player.Update();
        Slot_Stage.Update();
    }
    /// <summary>
    /// Per frame, refreshes the star count and recomputes the marks if a selection changed. It then
    /// handles taps on the slots, on the arrow buttons and on the back button.
    /// </summary>
    void Update()
    {
        Star_Hold._SetValue(_Data._Instance.Number_Star_Display);

        Check_NearExcMark_Player();
        Check_NearExcMark_Stage();

        CheckSlot_Player();
        if (Button_Slot_Player_Next._CheckTouch())
        {
            Slot_Player.SlotNext();
        }
        if (Button_Slot_Player_Prev._CheckTouch())
        {
            Slot_Player.SlotPrev();
        }

        CheckSlot_Stage();
        if (Button_Slot_Stage_Next._CheckTouch())
        {
            Slot_Stage.SlotNext();
        }
        if (Button_Slot_Stage_Prev._CheckTouch())
        {
            Slot_Stage.SlotPrev();
        }

        if (Button_GoBack._CheckTouch())
        {
            MenuExit();
        }
    }
    /// <summary>
    /// Turns a tap on a player slot into a popup flow. -1 from GetIndex_Touch means no tap, and a
    /// skin whose PlayerPrefs key exists gets no popup. Starting by name lets StopCoroutine cancel
    /// an older flow first, so only one player popup flow runs at a time.
    /// </summary>
    private void CheckSlot_Player()
    {
        int index_touch = Slot_Player.GetIndex_Touch();
        if (index_touch == -1)
        {
            return;
        }

        if (PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[index_touch].Name))
        {
            return;
        }

        StopCoroutine("Coroutine_CheckSlot_Player_Popup");
        StartCoroutine("Coroutine_CheckSlot_Player_Popup", index_touch);
    }
    /// <summary>
    /// Chooses the unlock route for a locked player skin. Index 0 and indices from
    /// _Skin_StartIndex_Challenge upward are challenge skins, unlocked through a confirmation once
    /// _Check_Enable_Open_Skin allows it. The rest cost SkinValue stars, and a player without
    /// enough stars is offered a reward video for stars instead of the skin.
    /// </summary>
    private IEnumerator Coroutine_CheckSlot_Player_Popup(int index_touch)
    {
        int startIndex = _Manager_1_Skin._Instance._Skin_StartIndex_Challenge;
        if (index_touch < startIndex)
        {
            // The event label uses the skin name from its eighth character on, so Name must have
            // at least seven characters.
            string CharacterName = (_Manager_1_Skin._Instance.Skin_Player[index_touch].Name).Substring(7);
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Character", "open" + CharacterName, "tap " + CharacterName.ToLower());
        }


        _Data data = _Data._Instance;
        _Main_Manager_3_Popup Popup = _Main_Manager_3_Popup._Instance;

        if (index_touch >= startIndex ||
            index_touch == 0)
        {
            if (_Manager_1_Skin._Instance._Check_Enable_Open_Skin(index_touch))
            {
                Popup._OpenPopup_7_ChallengeSkin_Open(index_touch, true);
                _Enum_Popup_Result Result = _Enum_Popup_Result._0;
                // Polls the popup every frame until the player answers; _0 means no answer yet.
                while (Result == _Enum_Popup_Result._0)
                {
                    Result = Popup._2_GetResult_YesNo();
                    yield return null;
                }
                Popup._3_ClosePopup();
                // Waits until the popup has finished closing before slot state changes or another
                // popup can open.
                while (Popup.Popup != null)
                {
                    yield return null;
                }


                if (Result == _Enum_Popup_Result._1_Exit)
                {
                    yield break;
                }


                _Data._Instance._OpenSkin_Player(index_touch);
                // Forces the arrow marks to be recomputed now that this skin's state has changed.
                index_selected_Player = -1;
                int indexRange_Open = Slot_Player.listButton.Count;
                // Every slot button is reinitialised, and each one showing the unlocked skin has
                // its image set to white. Skin 0 draws through its CustomBody and Mask/0 children;
                // other skins draw through a child named after the index.
                for (int i = 0; i < indexRange_Open; i++)
                {
                    Slot_Player.listButton[i]._InitSetting();
                    if (Slot_Player.listButton[i].index_Image == index_touch)
                    {
                        if (index_touch == 0)
                        {
                            Slot_Player.listButton[i].transform.Find("CustomBody").GetComponent<Image>().color = Color.white;
                            Slot_Player.listButton[i].transform.Find("Mask").Find("0").GetComponent<Image>().color = Color.white;
                        }
                        else
                            Slot_Player.listButton[i].transform.Find(index_touch.ToString()).GetComponent<Image>().color = Color.white;
                    }
                }
            }
            else
            {
                // A challenge not yet met only shows an information popup, and no answer is
                // awaited.
                Popup._OpenPopup_4_ChallengeSkin(index_touch);
            }

            yield break;
        }



        int SkinValue = _Manager_1_Skin._Instance.GetSkinValue_Player(index_touch);
        bool isPurchase = true;
        // A skin is buyable when Number_Star is at least SkinValue, so exactly SkinValue stars is
        // enough.
        if (data.Number_Star < SkinValue)
        {
            isPurchase = false;
        }

        if (isPurchase)
        {
            Popup._OpenPopup_1_BuySkin(index_touch);
        }
        else
        {
            Popup._OpenPopup_2_BonusStar_2_Skin();
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Free star video", "video free tap character");
        }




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



        // Exit cancels. Agree without enough stars runs the video and never buys the skin here.
        // Any other answer after the buy popup spends the stars and unlocks.
        if (Choice == _Enum_Popup_Result._1_Exit)
        {
            yield break;
        }
        else if (Choice == _Enum_Popup_Result._2_Agree && isPurchase == false)   // Watch the advertising
        {
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Free star video", "video free view character");
            _Manager_6_RewardVideo Reward = _Manager_6_RewardVideo._Instance;
            // If the video cannot be shown, the flow ends with nothing granted.
            if (Reward._1_ShowRewardVideo() == false)
            {
                yield break;
            }

            _Main_Manager_1_Event._Instance._Event_Touch_Disable();
            // While the video plays, the game is frozen and touch is blocked. yield return null
            // still resumes every frame when timeScale is 0, so the polling below keeps running.
            Time.timeScale = 0;
            _Manager_2_Sound._Instance.PauseSound();
            _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
            // The yield comes before each read, so the result is first checked on the next frame;
            // No means still pending.
            while (RewardResult == _Enum_RewardVideo.No)
            {
                yield return null;
                RewardResult = Reward._2_RewardResult();
            }
            _Main_Manager_1_Event._Instance._Event_Touch_Enable();
            Time.timeScale = 1;
            _Manager_2_Sound._Instance.PauseSound();


            if (RewardResult == _Enum_RewardVideo.Fail)
            {
                yield break;
            }
            else if (RewardResult == _Enum_RewardVideo.Success)
            {
                // The popup's pending star reward is added and then cleared, so it cannot be
                // credited twice.
                _Data._Instance._AddStar(Popup._Number_RewardStar);
                Popup._Number_RewardStar = 0;
            }
            // Reached after any result but Fail, and sets the shared reward video timer to 180.
            _Main_Manager_1_Event._Instance.timer_Open_RewardVideo = 180;
            yield break;
        }

        // Spends the price before unlocking, then refreshes the slot buttons as in the challenge
        // path.
        data._CostStar(SkinValue);
        data._OpenSkin_Player(index_touch);
        index_selected_Player = -1;
        int indexRange = Slot_Player.listButton.Count;
        for (int i = 0; i < indexRange; i++)
        {
            Slot_Player.listButton[i]._InitSetting();
            if (Slot_Player.listButton[i].index_Image == index_touch)
            {
                Slot_Player.listButton[i].transform.Find(index_touch.ToString()).GetComponent<Image>().color = Color.white;
            }
        }
        yield break;
    }

    /// <summary>
    /// Same gate as the player version: no tap, or a tap on an owned stage, does nothing, and a new
    /// popup flow replaces any older one.
    /// </summary>
    private void CheckSlot_Stage()
    {
        int index_touch = Slot_Stage.GetIndex_Touch();
        if (index_touch == -1)
        {
            return;
        }

        if (_Data._Instance.HaveSkin_Stage[index_touch])
        {
            return;
        }

        StopCoroutine("Coroutine_CheckSlot_Stage_Popup");
        StartCoroutine("Coroutine_CheckSlot_Stage_Popup", index_touch);
    }
    /// <summary>
    /// Unlocks the tapped stage directly when GetTime_ToOpenStage() has run out. Otherwise it
    /// offers a reward video that adds bonus time toward opening a stage, not the stage itself.
    /// </summary>
    private IEnumerator Coroutine_CheckSlot_Stage_Popup(int index_touch)
    {
        _Main_Manager_3_Popup Popup = _Main_Manager_3_Popup._Instance;

        bool Enable_OpenStage = false;
        if (_Manager_1_Skin._Instance.GetTime_ToOpenStage() <= 0)
        {
            Enable_OpenStage = true;
            Popup._OpenPopup_5_Agree_1_OpenStage();
        }
        else
        {
            Popup._OpenPopup_3_BonusTime(index_touch);
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme video", "video theme tap");
        }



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


        if (Choice == _Enum_Popup_Result._1_Exit)
        {
            yield break;
        }

        // In the direct path any answer other than Exit opens the stage; each slot button then
        // reruns _SetNeedTime.
        if (Enable_OpenStage)
        {
            _Data._Instance._OpenSkin_Stage(index_touch);


            index_selected_Stage = -1;
            int indexRange = Slot_Stage.listButton.Count;
            for (int i = 0; i < indexRange; i++)
            {
                Slot_Stage.listButton[i]._SetNeedTime();
            }
            yield break;
        }
        else
        {
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Background", "Theme video", "video theme view");
            _Manager_6_RewardVideo Reward = _Manager_6_RewardVideo._Instance;
            if (Reward._1_ShowRewardVideo() == false)
            {
                yield break;
            }


            _Main_Manager_1_Event._Instance._Event_Touch_Disable();
            Time.timeScale = 0;
            _Manager_2_Sound._Instance.PauseSound();
            _Enum_RewardVideo RewardResult = _Enum_RewardVideo.No;
            while (RewardResult == _Enum_RewardVideo.No)
            {
                yield return null;
                RewardResult = Reward._2_RewardResult();
            }
            _Main_Manager_1_Event._Instance._Event_Touch_Enable();
            Time.timeScale = 1;
            _Manager_2_Sound._Instance.PauseSound();


            if (RewardResult == _Enum_RewardVideo.Fail)
            {
                yield break;
            }
            else if (RewardResult == _Enum_RewardVideo.Success)
            {
                // A successful video grants the bonus through
                // _AddNumber_Number_BonusTime_toOpenStage, and each slot button reruns
                // _SetNeedTime.
                _Data._Instance._AddNumber_Number_BonusTime_toOpenStage();
                int indexRange = Slot_Stage.listButton.Count;
                for (int i = 0; i < indexRange; i++)
                {
                    Slot_Stage.listButton[i]._SetNeedTime();
                }
            }


            // Reached on Success and on any other result except Fail, so the marks are recounted
            // and the stage video timer is set to 180.
            index_selected_Stage = -1;
            _Main_Manager_1_Event._Instance.timer_Open_RewradVideo_Stage = 180;
        }
    }
}
