/*
 * Serves as one carousel slot: it records pointer presses, drags and taps and shows the status of
 * its skin. The pointer callbacks store a per-event horizontal delta, which the carousel reads and
 * clears through GetDrag. A short, undragged release inside the slot becomes a tap that
 * _CheckTouch hands out once. _InitSetting runs after the carousel assigns index_Image and again
 * on each re-enable, and sets the progress bar colour, marks and stage timer. Update refreshes the
 * price and fills the progress bar for challenge skins from PlayerPrefs counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _MainScene_Skin_2_DragButton : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// -1 means no skin is assigned yet; OnEnable, Update and GetValue skip their work until the
    /// carousel sets it.
    /// </summary>
    [HideInInspector] public int index_Image = -1;
    private _Data data;
    private _Manager_1_Skin mSkin;

    private RectTransform Rect;
    [HideInInspector] public bool isPress;

    [SerializeField]
    private Transform Child_Name;
    public _Value Value;

    public _Timer NeedTime;
    private float NeedTime_ToOpenMap;

    public Image ProgressBar;
    public Image InfoMark, ExcMark;
    public Image InfoMark_Stage, ExcMark_Stage;

    private void Awake()
    {
        index_Image = -1;
    }
    private void Start()
    {
        data = _Data._Instance;
        mSkin = _Manager_1_Skin._Instance;
        Rect = this.GetComponent<RectTransform>();
        isPress = false;
        // Skins from index 2 on turn on child index_Image - 2 under Child_Name.
        if (index_Image >= 2 && Child_Name != null)
        {
            Child_Name.GetChild(index_Image - 2).gameObject.SetActive(true);
        }
    }
    public void _InitSetting()
    {
        if (ProgressBar != null)
        {
            // The bar's parent is hidden here; Update shows it again once it has computed a fill
            // value.
            ProgressBar.transform.parent.gameObject.SetActive(false);
            Color temp = Color.clear;
            // Colour follows the saved stage skin index, and indices outside 0–4 leave the colour
            // clear.
            switch (_Data._Instance.SkinIndex_Stage)
            {
                case 0:
                    temp = new Color(189.0f / 255.0f, 253.0f / 255.0f, 234.0f / 255.0f); break;
                case 1:
                    temp = new Color(189.0f / 255.0f, 225.0f / 255.0f, 253.0f / 255.0f); break;
                case 2:
                    temp = new Color(251.0f / 255.0f, 168.0f / 255.0f, 167.0f / 255.0f); break;
                case 3:
                    temp = new Color(189.0f / 255.0f, 225.0f / 255.0f, 253.0f / 255.0f); break;
                case 4:
                    temp = new Color(225.0f / 255.0f, 220.0f / 255.0f, 112.0f / 255.0f); break;
            }
            ProgressBar.color = temp;
        }
        if (InfoMark != null && ExcMark != null)
        {
            // The info mark shows while PlayerPrefs has no key for this skin's Name.
            InfoMark.enabled = !PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[index_Image].Name);
            ExcMark.enabled = _Manager_1_Skin._Instance._Check_Enable_Open_Skin(index_Image);
        }
        _SetNeedTime();
    }
    private void OnEnable()
    {
        // Instantiate triggers OnEnable before the carousel sets index_Image, so the first call is
        // skipped.
        if (index_Image == -1) return;
        _InitSetting();
    }
    public void _SetNeedTime()
    {
        if (InfoMark_Stage != null)
        {
            InfoMark_Stage.enabled = !_Data._Instance.HaveSkin_Stage[index_Image];
            bool isExc = false;
            if (_Manager_1_Skin._Instance.GetTime_ToOpenStage() <= 0 && !_Data._Instance.HaveSkin_Stage[index_Image]) isExc = true;
            ExcMark_Stage.enabled = isExc;
        }

        if (NeedTime == null) return;
        // data may still be null because _InitSetting can run before this button's Start.
        if (data == null)
        {
            data = _Data._Instance;
            if (data == null) return;
        }

        if (data.HaveSkin_Stage[index_Image])
        { // 만약 갖고 있는 배경이면, 타이머 없애버림
            Destroy(NeedTime.gameObject);
            // Finds the skin image by the index name given to it when it was attached, and
            // restores full colour for an owned stage.
            transform.Find(index_Image.ToString()).GetComponent<Image>().color = Color.white;
            return;
        }

        NeedTime_ToOpenMap = _Manager_1_Skin._Instance.GetTime_ToOpenStage();
        if (NeedTime_ToOpenMap <= 0)
        {
            NeedTime.gameObject.SetActive(false);
        }
        else
        {
            NeedTime.gameObject.SetActive(true);
            NeedTime._SetTimer(NeedTime_ToOpenMap);
            // Moving the timer to the last sibling draws it above the other children.
            NeedTime.transform.SetAsLastSibling();
        }
    }

    private void Update()
    {
        // World-space size, used by CheckIn to compare against screen positions.
        Width = Rect.lossyScale.x * Rect.rect.width;
        Height = Rect.lossyScale.y * Rect.rect.height;

        if (Value != null && Value.gameObject.activeInHierarchy)
        {
            int tempValue = GetValue();
            if (tempValue != 0)
                Value._SetValue(tempValue);
            else
            {
                transform.Find("Star").gameObject.SetActive(false);
            }
        }

        if (isPress == false)
            timer_Press = 0;
        else
            timer_Press += Time.deltaTime;

        if (ProgressBar == null) return;
        if (index_Image == -1) return;
        // Once the bar's parent is active the fill is not recomputed, so it updates once per
        // enable.
        if (ProgressBar.transform.parent.gameObject.activeSelf) return;

        float progressValue = 0;
        int startIndex = _Manager_1_Skin._Instance._Skin_StartIndex_Challenge;
        // Only skin 0 and skins from the challenge start index onward show progress, and only
        // while the skin is not owned.
        if (index_Image < startIndex && index_Image != 0) return;
        if (PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[index_Image].Name)) return;
        
        if (index_Image == 0)
        {
            progressValue = PlayerPrefs.GetInt("Number_PlayTime", 0) / 10.0f;
        }
        else
        {
            switch(index_Image - startIndex)
            {
                default: progressValue = 0; break;
                case 0: progressValue = 0; break;
                case 1: progressValue = PlayerPrefs.GetInt("Number_PlayTime", 0) / 50.0f; break;
                case 2: progressValue = PlayerPrefs.GetFloat("Score_High", 0f) / 90.0f; break;
                case 3: progressValue = PlayerPrefs.GetInt("Number_PlayTime", 0) / 100.0f; break;
                case 4: progressValue = PlayerPrefs.GetFloat("Score_High", 0f) / 120.0f; break;
                case 5: progressValue = PlayerPrefs.GetInt("Number_PlayTime", 0) / 300.0f; break;
                case 6: progressValue = PlayerPrefs.GetInt("Number_Star_Total", 0) / 5000.0f; break;
                case 7: progressValue = PlayerPrefs.GetFloat("Score_High", 0f) / 180.0f; break;
                case 8: progressValue = PlayerPrefs.GetInt("Number_Star_Total", 0) / 7500.0f; break;
            }
        }

        // E.g. case 2 with a high score of 135 gives 135/90 = 1.5, clamped to a full bar.
        if (progressValue > 1.0f) progressValue = 1.0f;
        ProgressBar.transform.parent.gameObject.SetActive(true);
        ProgressBar.transform.localScale = new Vector3(progressValue, 1f, 1f);
    }

    float Width, Height;
    float timer_Press;
    public void OnPointerDown(PointerEventData touch)
    {
        isPress = true;
        touchPrev = touch.position;
        DragValue = 0;
        isDrag = false;
    }
    public void OnDrag(PointerEventData touch)
    {
        // Holds only the latest event's x delta, not a sum, until the carousel reads it.
        DragValue = (touch.position - touchPrev).x;
        touchPrev = touch.position;
        isDrag = true;
    }
    public void OnPointerUp(PointerEventData touch)
    {
        if (CheckIn(touch.position))
        {
            isTouch = true;
            // Counts as a tap only if held for at most 0.2 seconds and never dragged.
            if (timer_Press > 0.2f) isTouch = false;
            if (isDrag) isTouch = false;
        }

        isPress = false;
        touchPrev = Vector2.zero;
        DragValue = 0;
        isDrag = false;
    }
    private void OnDisable()
    {
        isPress = false;
        DragValue = 0;
    }

    private bool CheckIn(Vector2 touch)
    {
        // Checks that the point lies within a Width×Height box centred on the slot's world
        // position.
        Vector2 tempVector = touch - (Vector2)Rect.position;
        if (Mathf.Abs(tempVector.x) > Width / 2) return false;
        if (Mathf.Abs(tempVector.y) > Height / 2) return false;
        return true;
    }

    private Vector2 touchPrev = Vector2.zero;
    private float DragValue;
    private bool isDrag;

    private bool isTouch;

    /// <summary>
    /// Returns true once per tap and then clears the flag.
    /// </summary>
    public bool _CheckTouch()
    {
        if (isTouch == false) return false;
        isTouch = false;
        return true;
    }
    public float GetDrag()
    {
        float result = DragValue;
        DragValue = 0;
        return result;
    }
    private int GetValue()
    {
        if (index_Image == -1) return 0;

        // Besides returning 0 for an owned skin, it hides the Star child.
        if (PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[index_Image].Name))
        {
            transform.Find("Star").gameObject.SetActive(false);
            return 0;
        }
        return mSkin.GetSkinValue_Player(index_Image);
    }
}
