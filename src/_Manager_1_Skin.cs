/*
 * Builds display objects for the chosen player and stage skins, and decides which player skins can
 * be unlocked. The getter methods instantiate either a SpriteRenderer prefab for world objects or
 * a Canvas prefab with an Image for menu slots. They fill its sprite from Skin_Player, Skin_Stage
 * or Prefabs_Sprite_Arrow_Idle, using the indexes stored in _Data. Player indexes 0 and 1 instead
 * copy sprite and tint from the custom menu's slot images. Star prices depend on how many priced
 * skins are already owned, recorded as PlayerPrefs keys named after each skin, and
 * _Check_Enable_Open_Skin combines those prices with play, share, score and star counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Manager_1_Skin : _Singleton<_Manager_1_Skin>
{
    /// <summary>
    /// One player skin; Name is also the PlayerPrefs key whose presence marks the skin as owned.
    /// </summary>
    [System.Serializable]
    public class SkinData_Player
    {
        public string Name;
        public Sprite Prefab_Sprite_Idle;
        public Sprite Prefab_Sprite_HighScore;
        public Sprite Prefab_Sprite_Dead;
    }

    /// <summary>
    /// One stage background skin entry, looked up by _Data.SkinIndex_Stage.
    /// </summary>
    [System.Serializable]
    public class SkinData_Stage
    {
        public int Value_NeedTime_Second;

        public Sprite Prefab_Sprite_Stage;
    }

    _Data data;

    public GameObject Prefab_SpriteRenderer;
    public GameObject Prefab_Canvas;
    public GameObject Prefab_SpriteRenderer_Arrow;

    public SkinData_Player[] Skin_Player;

    /// <summary>
    /// Index of the first challenge skin: Skin_Player entries from here on unlock through play,
    /// share, score or star-total goals rather than star prices.
    /// </summary>
    [HideInInspector]
    public int _Skin_StartIndex_Challenge;

    public SkinData_Stage[] Skin_Stage;
    /// <summary>
    /// One arrow sprite per stage skin, indexed by the same SkinIndex_Stage as Skin_Stage.
    /// </summary>
    public Sprite[] Prefabs_Sprite_Arrow_Idle;

    protected override void Awake()
    {
        // Fixed at 10 here, replacing any serialized value, since the field is hidden from the
        // Inspector.
        _Skin_StartIndex_Challenge = 10;

        base.Awake();
    }

    void Start()
    {
        // Cached in Start, so GetSkin_Player_BG, GetSkin_Player_inGame, GetSkin_Stage and
        // GetSkin_Arrow must not run before this Start, or data is still null.
        data = _Data._Instance;
    }

    /// <summary>
    /// Returns a new SpriteRenderer object for the current player skin; the caller owns it and must
    /// place or destroy it.
    /// </summary>
    public GameObject GetSkin_Player_BG()
    {
        GameObject Player = Instantiate(Prefab_SpriteRenderer);

        var index = data.SkinIndex_Player;
        // Indexes 0 and 1 take both sprite and color from the custom menu slot's image (child 2,
        // then its child 0) instead of Skin_Player; other indexes keep the prefab's color.
        if (index < 2)
        {

            _MainScene_Custom_0 TargetSlot = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            TargetSlot._Setting();

            Image OriginalImage = TargetSlot._Slots[index].transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();

            Player.GetComponent<SpriteRenderer>().sprite = OriginalImage.sprite;
            Player.GetComponent<SpriteRenderer>().color = OriginalImage.color;
        }
        else
        {
            Player.GetComponent<SpriteRenderer>().sprite = Skin_Player[index].Prefab_Sprite_Idle;
        }

        return Player;
    }

    /// <summary>
    /// Same lookup as GetSkin_Player_BG, but for an explicit index and a UI Image sized to the
    /// sprite's native pixel size so slot art keeps its proportions.
    /// </summary>
    public GameObject GetSkin_Player_Slot(int index)
    {
        GameObject Skin = Instantiate(Prefab_Canvas);

        if (index < 2)
        {
            _MainScene_Custom_0 TargetSlot = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            TargetSlot._Setting();

            Image OriginalImage = TargetSlot._Slots[index].transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();

            Skin.GetComponent<Image>().sprite = OriginalImage.sprite;
            Skin.GetComponent<Image>().color = OriginalImage.color;
        }
        else
        {
            Skin.GetComponent<Image>().sprite = Skin_Player[index].Prefab_Sprite_Idle;
        }

        Skin.GetComponent<Image>().SetNativeSize();

        return Skin;
    }

    /// <summary>
    /// Produces an object identical to GetSkin_Player_BG's, reading data.SkinIndex_Player at call
    /// time.
    /// </summary>
    public GameObject GetSkin_Player_inGame()
    {
        GameObject Player = Instantiate(Prefab_SpriteRenderer);

        var index = data.SkinIndex_Player;
        if (index < 2)
        {

            _MainScene_Custom_0 TargetSlot = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>();
            TargetSlot._Setting();

            Image OriginalImage = TargetSlot._Slots[index].transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();

            Player.GetComponent<SpriteRenderer>().sprite = OriginalImage.sprite;
            Player.GetComponent<SpriteRenderer>().color = OriginalImage.color;
        }
        else
        {
            Player.GetComponent<SpriteRenderer>().sprite = Skin_Player[index].Prefab_Sprite_Idle;
        }

        return Player;
    }

    public GameObject GetSkin_Stage()
    {
        GameObject Skin = null;

        // A SkinIndex_Stage of -1 means no stage skin, and the method then returns null, so
        // callers must check for null.
        if (data.SkinIndex_Stage != -1)
        {
            Skin = Instantiate(Prefab_SpriteRenderer);
            Skin.GetComponent<SpriteRenderer>().sprite = Skin_Stage[data.SkinIndex_Stage].Prefab_Sprite_Stage;
        }

        return Skin;
    }

    /// <summary>
    /// Menu version for any stage index; unlike GetSkin_Stage it has no -1 guard, so the index must
    /// be a valid array position.
    /// </summary>
    public GameObject GetSkin_Stage_Slot(int index)
    {
        GameObject Skin = Instantiate(Prefab_Canvas);
        Skin.GetComponent<Image>().sprite = Skin_Stage[index].Prefab_Sprite_Stage;
        Skin.GetComponent<Image>().SetNativeSize();

        return Skin;
    }


    public GameObject GetSkin_Arrow()
    {
        GameObject Arrow = null;

        // Uses the stage skin index rather than a separate arrow index, and returns null when no
        // stage skin is chosen.
        if (data.SkinIndex_Stage != -1)
        {
            int index = data.SkinIndex_Stage;

            Arrow = Instantiate(Prefab_SpriteRenderer_Arrow);

            Arrow.GetComponent<SpriteRenderer>().sprite = Prefabs_Sprite_Arrow_Idle[index];
            // VisibleOutsideMask hides the arrow wherever a SpriteMask covers it.
            Arrow.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;

            var arrowmain = Arrow.GetComponent<_Game_Arrow_2_MainSprite>();
            // Stores the same sprite on the arrow's own component, so it holds the idle sprite as
            // well as the renderer.
            arrowmain.Sprite_Idle = Prefabs_Sprite_Arrow_Idle[index];
        }

        return Arrow;
    }

    /// <summary>
    /// Star price of a player skin. Only indexes 1 to _Skin_StartIndex_Challenge - 1 (1 to 9) are
    /// priced; all others return 0.
    /// </summary>
    public int GetSkinValue_Player(int index)
    {
        int number = 0;

        if (index <= 0 || index > _Manager_1_Skin._Instance._Skin_StartIndex_Challenge - 1)
            return number;

        // The price depends on how many skins at indexes 3 to 9 are already owned, not on which
        // skin is asked about: none owned gives number 1 and 200 stars, two owned gives 3 and 800.
        number = 1;

        int EndIndex = _Manager_1_Skin._Instance._Skin_StartIndex_Challenge;
        for (int i = 3; i < EndIndex; i++)
        {
            if (PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[i].Name) == true)
            {
                number++;
            }
        }

        switch (number)
        {
            case 1: return 200;
            case 2: return 400;
            case 3: return 800;
            case 4: return 1600;
            case 5: return 2400;
            case 6: return 3600;
            case 7: return 5400;
            // Reached when all seven counted skins are owned (number 8), giving 0.
            default: return 0;
        }
    }

    /// <summary>
    /// Total stage time threshold in seconds for the opened stages: each stage adds its base minus
    /// 180 seconds per point of its StageTimeBonus.
    /// </summary>
    public int GetSkinValue_Stage()
    {
        int stimebonus1 = 10;
        int stimebonus2 = 30;
        int stimebonus3 = 100;
        int stimebonus4 = 130;

        // Minutes to seconds: 600, 1800, 6000 and 7800.
        stimebonus1 = stimebonus1 * 60;
        stimebonus2 = stimebonus2 * 60;
        stimebonus3 = stimebonus3 * 60;
        stimebonus4 = stimebonus4 * 60;

        int RemainTime = 0;

        // Any opened-stage count other than 1 to 4 leaves RemainTime at 0.
        switch (_Data._Instance._GetNumber_Opened_Stage())
        {
            case 1:
                // Clamping applies to the running total, so a stage whose bonus exceeds its base
                // cuts into earlier stages' time: with Bonus1 2 and Bonus2 12, 600-360=240, then
                // 240+(1800-2160)=-120, which clamps to 0.
                RemainTime = stimebonus1 - (180 * _Data._Instance.StageTimeBonus1);
                if (RemainTime < 0)
                    RemainTime = 0;
                break;

            case 2:
                RemainTime = stimebonus1 - (180 * _Data._Instance.StageTimeBonus1);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus2 - (180 * _Data._Instance.StageTimeBonus2);
                if (RemainTime < 0)
                    RemainTime = 0;
                break;

            case 3:
                RemainTime = stimebonus1 - (180 * _Data._Instance.StageTimeBonus1);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus2 - (180 * _Data._Instance.StageTimeBonus2);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus3 - (180 * _Data._Instance.StageTimeBonus3);
                if (RemainTime < 0)
                    RemainTime = 0;
                break;

            case 4:
                RemainTime = stimebonus1 - (180 * _Data._Instance.StageTimeBonus1);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus2 - (180 * _Data._Instance.StageTimeBonus2);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus3 - (180 * _Data._Instance.StageTimeBonus3);
                if (RemainTime < 0)
                    RemainTime = 0;
                RemainTime += stimebonus4 - (180 * _Data._Instance.StageTimeBonus4);
                if (RemainTime < 0)
                    RemainTime = 0;
                break;
        }

        return RemainTime;
    }

    /// <summary>
    /// Stage threshold minus total played seconds; this becomes negative once play time exceeds the
    /// threshold.
    /// </summary>
    public float GetTime_ToOpenStage()
    {
        return (GetSkinValue_Stage() - _Data._Instance._GetTotalTime_inSec());
    }

    /// <summary>
    /// True only when the touched player skin is not yet owned and its condition is met.
    /// </summary>
    public bool _Check_Enable_Open_Skin(int index_touch)
    {
        if (PlayerPrefs.HasKey(Skin_Player[index_touch].Name) == true)
            return false;

        bool Value = false;
        // Priced skins 1 to 9 compare their star price against current stars, so having exactly
        // the price is enough.
        if (index_touch < _Skin_StartIndex_Challenge && index_touch != 0)
        {
            if (GetSkinValue_Player(index_touch) <= _Data._Instance.Number_Star)
                Value = true;
        }
        else
        {
            int startIndex = _Skin_StartIndex_Challenge;

            if (index_touch == 0)
            {
                // Skin 0 has no star price but needs 10 plays.
                if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 10)
                    Value = true;
            }
            else
            {
                // Challenge skins are chosen by offset from the start index (index 10 maps to 0);
                // offsets past 8 match no case and stay locked. Score goals use strict
                // greater-than, so a high score of exactly 90 does not unlock offset 2.
                switch (index_touch - startIndex)
                {
                    case 0:
                        if (PlayerPrefs.GetInt("Number_SharingTime", 0) >= 1)
                            Value = true;
                        break;

                    case 1:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 50)
                            Value = true;
                        break;

                    case 2:
                        if (PlayerPrefs.GetFloat("Score_High", 0) > 90)
                            Value = true;
                        break;

                    case 3:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 100)
                            Value = true;
                        break;

                    case 4:
                        if (PlayerPrefs.GetFloat("Score_High", 0) > 120)
                            Value = true;
                        break;

                    case 5:
                        if (PlayerPrefs.GetInt("Number_PlayTime", 0) >= 300)
                            Value = true;
                        break;

                    case 6:
                        if (PlayerPrefs.GetInt("Number_Star_Total", 0) >= 5000)
                            Value = true;
                        break;

                    case 7:
                        if (PlayerPrefs.GetFloat("Score_High", 0) > 180)
                            Value = true;
                        break;

                    case 8:
                        if (PlayerPrefs.GetInt("Number_Star_Total", 0) >= 7500)
                            Value = true;
                        break;
                }
            }
        }

        return Value;
    }
}
