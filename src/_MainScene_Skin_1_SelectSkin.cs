/*
 * Runs a horizontal carousel of five slot buttons centred on the selected skin, either player
 * skins or stage backgrounds. Start reads the skin count and the saved selection, and
 * SetIndex_Selected builds five slots at offsets -2..2 times Width, wrapping indices by
 * indexRange. Each Update reads the drag delta from whichever slot is pressed. It then either
 * shifts every slot by that delta or eases the slot nearest the centre back to x = 0, and finally
 * recycles slots that pass ±2 Width and scales each by its distance. Nearest and index_Selected
 * are shared by the snapping code and the public Touch/Next/Prev methods, and isSlotMoving blocks
 * those methods until a snap ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Skin_1_SelectSkin : MonoBehaviour
{
    /// <summary>
    /// Picks which skin list, saved index, ownership check and slot layout every method uses.
    /// </summary>
    public enum Type { Player, Background }
    private _Manager_1_Skin mSkin;

    [HideInInspector]
    public int indexRange = -1;

    public GameObject Prefab_Button;

    [HideInInspector]
    public List<_MainScene_Skin_2_DragButton> listButton = new List<_MainScene_Skin_2_DragButton>();
    [HideInInspector]
    public int index_Selected;

    /// <summary>
    /// Width is both the spacing between neighbouring slots and the unit for snap speed, culling
    /// and zoom.
    /// </summary>
    private float Width, Height;
    public Type type;

    /// <summary>
    /// The slot being eased to the centre; it is cleared every frame while dragging so Slot_Array
    /// picks the closest slot afresh on release.
    /// </summary>
    private _MainScene_Skin_2_DragButton Nearest;
    private float DragValue;
    private bool isPress, isSlotMoving;

    public _Value Value_Display_Select, Value_Display_Total;

    private void Start()
    {
        mSkin = _Manager_1_Skin._Instance;

        RectTransform DisplaySize = this.GetComponent<RectTransform>();
        // Slot spacing is the panel width divided by 2.8, e.g. a 700-wide rect gives Width 250.
        Width = DisplaySize.rect.width / 2.8f;
        Height = DisplaySize.rect.height;
        if (type == Type.Player)
        {
            indexRange = mSkin.Skin_Player.Length;

            SetIndex_Selected(_Data._Instance.SkinIndex_Player);
        }
        else
        {
            indexRange = mSkin.Skin_Stage.Length;

            SetIndex_Selected(_Data._Instance.SkinIndex_Stage);
        }

        Value_Display_Total._SetValue(indexRange);
    }
    private void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, when indexRange is not known
        // yet, so the rebuild is left to Start.
        if (indexRange == -1) return;

        if (type == Type.Player)
        {
            SetIndex_Selected(_Data._Instance.SkinIndex_Player);
        }
        else
        {
            SetIndex_Selected(_Data._Instance.SkinIndex_Stage);
        }
    }

    /// <summary>
    /// Destroys every current slot and builds five new ones centred on Index; Nearest is not reset
    /// here.
    /// </summary>
    public void SetIndex_Selected(int Index)
    {
        while (listButton.Count != 0)
        {
            Destroy(listButton[listButton.Count - 1].gameObject);
            listButton.RemoveAt(listButton.Count - 1);
        }

        index_Selected = Index;
        for (int i = -2; i <= 2; i++)
        {
            int indexToAdd = index_Selected + i;
            // Wraps once in either direction, e.g. index_Selected 0 with indexRange 6 gives i = -2
            // → -2 + 6 = 4.
            if (indexToAdd < 0) indexToAdd += indexRange;
            else if (indexToAdd >= indexRange) indexToAdd -= indexRange;

            // Adding from i = -2 upward places the leftmost slot first, which sets up the
            // left-to-right order of listButton.
            listButton.Add(AddButton(new Vector3(i * Width, 0, 0), indexToAdd));
        }
    }
    /// <summary>
    /// Instantiates a slot under this panel, attaches the skin image for Index, darkens it if it is
    /// not owned, fits it into Width×Height and initialises the DragButton.
    /// </summary>
    private _MainScene_Skin_2_DragButton AddButton(Vector3 Posi, int Index)
    {
        GameObject newButton = Instantiate(Prefab_Button);
        newButton.transform.SetParent(this.transform);
        newButton.transform.localPosition = Posi;
        newButton.transform.localScale = Vector3.one;

        GameObject newChild = null;
        if (type == Type.Player)
        {
            newChild = mSkin.GetSkin_Player_Slot(Index);
            newChild.transform.localScale = Vector3.one;
            newChild.transform.SetParent(newButton.transform);
            newChild.transform.localPosition = new Vector3(0, 30, 0);
        }
        else
        {
            newChild = mSkin.GetSkin_Stage_Slot(Index);
            newChild.transform.localScale = new Vector3(1.40625f, 0.9375f, 1);
            newChild.transform.SetParent(newButton.transform);
            newChild.transform.localPosition = new Vector3(0, 9, 0);
        }
        // The child is named by its index because DragButton._SetNeedTime finds it again with
        // transform.Find(index_Image.ToString()).
        newChild.name = Index.ToString();

        if (type == Type.Player)
        {
            // A player skin counts as owned only when PlayerPrefs holds a key equal to its Name;
            // otherwise the image is tinted dark.
            if (!PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[Index].Name))
            {
                newChild.GetComponent<Image>().color = new Color(45.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f);
            }
        }
        else
        { // Background
            if (!_Data._Instance.HaveSkin_Stage[Index])
            {
                newChild.GetComponent<Image>().color = new Color(45.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f);
            }
        }

        RectTransform childSize = newChild.GetComponent<RectTransform>();
        if (type == Type.Player)
        {
            GameObject Mask = newButton.transform.Find("Mask").gameObject; // mask 찾기
            GameObject CustomBody = newButton.transform.Find("CustomBody").gameObject; // CustomBody 찾기
            // The first two player skins are shown inside Mask and CustomBody. Their scale is
            // fitted to the mask sprite, and the skin copies the pose of the matching slot in the
            // custom menu.
            if (Index < 2) // 플레이어가 2개
            {
                Mask.SetActive(true);
                CustomBody.SetActive(true);
                if (!PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[Index].Name))
                {
                    CustomBody.GetComponent<Image>().color = new Color(45.0f / 255.0f, 57.0f / 255.0f, 57.0f / 255.0f);
                }

                Rect maskSize = Mask.GetComponent<Image>().sprite.rect;
                float Scale = Width / maskSize.width;
                // E.g. Width 250, Height 300 and a 500×800 mask: 250/500 = 0.5 would be 400 high,
                // so Scale becomes 300/800 = 0.375 before the 0.8 margin.
                if (Scale * maskSize.height > Height) Scale = Height / maskSize.height; // height가 넘어가는지

                Mask.transform.localScale = Vector3.one * Scale * 0.8f;
                CustomBody.transform.localScale = Vector3.one * Scale * 0.8f;

                newChild.transform.SetParent(Mask.transform);
                // Takes child 2, then its child 0, of the custom menu slot with the same index.
                // The skin's local position, rotation and scale are copied from it.
                GameObject CharAnchor = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>()._Slots[Index].transform.GetChild(2).transform.GetChild(0).gameObject; // 캐릭터의 부모 찾기
                newChild.transform.localPosition = CharAnchor.transform.localPosition;
                newChild.transform.localRotation = CharAnchor.transform.localRotation;
                newChild.transform.localScale = CharAnchor.transform.localScale;
            }
            else // 플레이어가 3개 부터는 하얀 무지
            {
                Destroy(Mask);
                Destroy(CustomBody);
                float Scale = Width / childSize.rect.width;
                if (Scale * childSize.rect.height > Height) Scale = Height / childSize.rect.height; // height가 넘어가는지

                newChild.transform.localScale = new Vector3(1.1347656f, 1.1796875f, 1) * Scale * 0.8f;
            }
        }
        else
        {
            // 부모 찾기
            RectTransform parentSize = this.GetComponent<RectTransform>();

            // 배경 크기 맞추기
            float Scale = parentSize.lossyScale.x * Width / (childSize.lossyScale.x * childSize.rect.width);
            // Compares world sizes through lossyScale and multiplies the existing localScale, so
            // the non-uniform ratio set when the stage image was attached is kept and only shrunk
            // to fit.
            if (Scale * (childSize.lossyScale.y * childSize.rect.height) > parentSize.lossyScale.y * Height) Scale = (parentSize.lossyScale.y * Height) / (childSize.lossyScale.y * childSize.rect.height);
            newChild.transform.localScale *= Scale * 0.7f;
            newChild.transform.localPosition = Vector3.up * 20;
        }

        // index_Image must be set before _InitSetting, which indexes skin data with it; the
        // button's own Start runs later.
        newButton.GetComponent<_MainScene_Skin_2_DragButton>().index_Image = Index;
        newButton.GetComponent<_MainScene_Skin_2_DragButton>()._InitSetting();

        return newButton.GetComponent<_MainScene_Skin_2_DragButton>();
    }

    public void Update()
    {
        // Order matters: the drag is read before moving, and slots are recycled only after the
        // move for this frame.
        GetDrag();

        if (isPress == false)
            Slot_Array();
        else
        {
            Nearest = null;
            isSlotMoving = true;
            Slot_Drag(DragValue);
        }

        CheckButtonPosi();

        // Shows a 1-based position; player skins are shifted down by 2 and wrapped, e.g.
        // index_Selected 0 with indexRange 10 gives 1 - 2 = -1 → 9.
        int temp = index_Selected + 1;
        if (type == Type.Player) temp -= 2;
        if (temp <= 0) temp += indexRange;
        Value_Display_Select._SetValue(temp);
    }
    /// <summary>
    /// The first pressed slot in list order supplies the delta and ends the scan. Otherwise isPress
    /// ends false, because it is cleared on every iteration.
    /// </summary>
    private void GetDrag()
    {
        for (int i = 0; i < listButton.Count; i++)
        {
            isPress = false;
            if (listButton[i].isPress == true)
            {
                isPress = true;
                // GetDrag clears the slot's stored delta, so each pointer movement is applied
                // once.
                DragValue = listButton[i].GetDrag();
                return;
            }
        }
    }
    private void Slot_Array()
    {
        if (Nearest == null)
        {
            if (listButton.Count == 0) return;
            Nearest = listButton[0];
            // Slots only move along x, so the length of the local position is the distance from
            // the centre.
            float tempDist = Nearest.transform.localPosition.magnitude;
            for (int i = 1; i < listButton.Count; i++)
            {
                float newDist = listButton[i].transform.localPosition.magnitude;
                if (newDist < tempDist)
                {
                    Nearest = listButton[i];
                    tempDist = newDist;
                }
            }
            index_Selected = Nearest.index_Image;
        }

        float pos = Nearest.transform.localPosition.x;
        if (pos == 0)
        {
            isSlotMoving = false;
            return;
        }

        Vector3 valueToMove = Vector3.zero;
        // Eases at Width units per second and lands exactly on 0 in the last step, e.g. Width 250
        // at deltaTime 0.02 moves 5 per frame until |pos| ≤ 5.
        if (Mathf.Abs(pos) <= Width * Time.deltaTime)
        {
            valueToMove = Vector3.right * (-pos);
        }
        else
        {
            isSlotMoving = true;
            if (pos < 0)
                valueToMove = Vector3.right * (Width * Time.deltaTime);
            else
                valueToMove = Vector3.right * (-Width * Time.deltaTime);
        }

        for (int i = 0; i < listButton.Count; i++)
        {
            listButton[i].transform.localPosition += valueToMove;
        }
    }
    private void Slot_Drag(float DragValue)
    {
        // Pointer deltas are in screen pixels; dividing by the panel's lossyScale.x turns them
        // into local units.
        if (DragValue == 0) return;
        Vector3 parentScale = this.GetComponent<RectTransform>().lossyScale;
        DragValue /= parentScale.x;

        for (int i = 0; i < listButton.Count; i++)
        {
            listButton[i].transform.localPosition += new Vector3(DragValue, 0, 0);
        }
    }
    private void CheckButtonPosi()
    {
        if (listButton.Count == 0) return;
        // 없애기
        if (listButton[0].transform.localPosition.x < -2 * Width)
        {
            Destroy(listButton[0].gameObject);
            listButton.RemoveAt(0);

            Vector3 PosiToAdd = listButton[listButton.Count - 1].transform.localPosition + new Vector3(Width, 0, 0);

            int indexToAdd = -1;
            for (int i = 0; i < indexRange; i++)
            {
                if (i == listButton[listButton.Count - 1].index_Image)
                {
                    indexToAdd = i + 1;
                    if (indexToAdd == indexRange) indexToAdd = 0;
                    break;
                }
            }

            listButton.Add(AddButton(PosiToAdd, indexToAdd));
        }
        else if (listButton[listButton.Count - 1].transform.localPosition.x > 2 * Width)
        {
            Destroy(listButton[listButton.Count - 1].gameObject);
            listButton.RemoveAt(listButton.Count - 1);

            Vector3 PosiToAdd = listButton[0].transform.localPosition - new Vector3(Width, 0, 0);

            int indexToAdd = -1;
            for (int i = 0; i < indexRange; i++)
            {
                if (i == listButton[0].index_Image)
                {
                    indexToAdd = i - 1;
                    if (indexToAdd == -1) indexToAdd = indexRange - 1;
                    break;
                }
            }

            listButton.Insert(0, AddButton(PosiToAdd, indexToAdd));
        }

        // 배율
        for (int i = 0; i < listButton.Count; i++)
        {
            // Scale is 1 at the centre and 0.7 at ±Width. Slots at ±1.8 Width or beyond are
            // hidden.
            float posi = listButton[i].transform.localPosition.x;

            // 범위 벗어나는 놈들 끄기
            if (Mathf.Abs(posi) >= 1.8f * Width)
                listButton[i].gameObject.SetActive(false);
            else
                listButton[i].gameObject.SetActive(true);

            // 줌
            float value = 1 - 0.3f * Mathf.Abs(posi / Width);
            listButton[i].transform.localScale = new Vector3(value, value, 1f);
        }
    }

    public int GetIndex_Selected()
    {
        // Returns -1 until Slot_Array has chosen a Nearest slot.
        if (Nearest == null) return -1;
        return index_Selected;
    }
    /// <summary>
    /// Consumes the tap flag of every slot, and the last tapped slot in list order wins. That slot
    /// becomes Nearest, so Slot_Array then eases it to the centre.
    /// </summary>
    public int GetIndex_Touch()
    {
        if (GetIndex_Selected() == -1) return -1;

        if (isSlotMoving) return -1;

        int result = -1;
        for (int i = 0; i < listButton.Count; i++)
        {
            if (listButton[i]._CheckTouch())
            {
                result = listButton[i].index_Image;

                Nearest = listButton[i];
                index_Selected = result;
            }
        }

        return result;
    }
    /// <summary>
    /// Makes the right neighbour Nearest; Slot_Array then slides the strip left until it sits at x
    /// = 0.
    /// </summary>
    public void SlotNext()
    {
        if (Nearest == null) return;
        if (isSlotMoving) return;

        for (int i = 0; i < listButton.Count; i++)
        {
            if (Nearest == listButton[i])
            {
                Nearest = listButton[i + 1];
                index_Selected = Nearest.index_Image;
                break;
            }
        }
    }
    /// <summary>
    /// Makes the left neighbour Nearest; Slot_Array then slides the strip right until it is
    /// centred.
    /// </summary>
    public void SlotPrev()
    {
        if (Nearest == null) return;
        if (isSlotMoving) return;

        for (int i = 0; i < listButton.Count; i++)
        {
            if (Nearest == listButton[i])
            {
                Nearest = listButton[i - 1];
                index_Selected = Nearest.index_Image;
                break;
            }
        }
    }
}
