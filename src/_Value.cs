/*
 * Draws an integer as a row of digit images under this UI object. Every change rebuilds the
 * children with one Image per digit, least significant first. It then shrinks the digits to fit
 * the object's width and places them left-aligned, centered or right-aligned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class _Value : MonoBehaviour
{
    public enum Array { _1_Left = 0, _2_Right, _3_Center }
    public enum NumberColor { _0_White = 0, _1_Black }

    public GameObject Prefab_NumberBoard;
    public Sprite[] Prefabs_Sprite_Number;

    public Array Type;

    public NumberColor numberColor;
    /// <summary>
    /// Each digit indexes Prefabs_Sprite_Number by its value, 0 to 9.
    /// </summary>
    public int Value;

    void Awake()
    {
        SetImage();
    }

    public void _SetValue(int value)
    {
        // Skips rebuilding when the number is unchanged.
        if (Value == value)
            return;

        Value = value;
        SetImage();
    }

    private void SetImage()
    {
        //초기화
        while (transform.childCount != 0)
        {
            var child = transform.GetChild(0).gameObject;
            // Detaching first matters because Destroy is deferred to the end of the frame; without
            // it childCount would never drop and the loop would not end.
            child.transform.SetParent(null);
            Destroy(child);
        }

        int TempValue = Value;

        if (TempValue == 0)
            CreateNumber(0);
        else
        {
            // Digits come out lowest first, so 305 makes children 5, 0, 3 and child 0 is always
            // the units digit.
            while (TempValue != 0)
            {
                CreateNumber(TempValue % 10);
                TempValue /= 10;
            }
        }

        //크기 조절
        float size = transform.GetChild(0).GetComponent<RectTransform>().rect.width;
        // The slot width is 1.2 times the first digit's native width, and all digits share it.
        size *= 1.2f;

        int Length = transform.childCount;

        float width = GetComponent<RectTransform>().rect.width;
        float rate = 1;

        bool IsSizeOver = false;
        // Example: width 100, slot 30 and three digits give 100 < 90 as false, so nothing is
        // scaled; with four digits, rate is 100/120 and slots shrink to 25.
        if(width < size*Length)
        {
            rate = width / (size * Length);
            size *= rate;
            IsSizeOver = true;
        }

        for (int i = 0; i<Length; i++)
        {
            var Child = transform.GetChild(i).gameObject;
            // An overflowing row always uses the left layout, which then spans exactly the width.
            if (Type == Array._1_Left || IsSizeOver == true)
            {
                // The highest digit (the last child) sits half a slot from the left edge.
                Child.transform.localPosition = (1f / 2f + (Length - 1 - i)) * size * Vector3.right;
            }
            else if (Type == Array._3_Center)
            {
                Child.transform.localPosition = (width / 2 + ((Length - 1) / 2f - i) * size) * Vector3.right;
            }
            else
            {
                // The units digit sits half a slot from the right edge, and each higher digit sits
                // one slot further left.
                Child.transform.localPosition = (width - size/2)* Vector3.right - i * size * Vector3.right;
            }
            // CreateNumber reset the scale to one, so rate is applied only once.
            Child.transform.localScale *= rate;
        }
    }

    private void CreateNumber(int index)
    {
        var NumberBoard = Instantiate(Prefab_NumberBoard);
        NumberBoard.transform.SetParent(transform);
        NumberBoard.transform.localPosition = Vector3.zero;
        NumberBoard.transform.localScale = Vector3.one;

        var image = NumberBoard.GetComponent<Image>();
        image.sprite = Prefabs_Sprite_Number[index];
        image.SetNativeSize();

        if(numberColor == NumberColor._1_Black)
            image.color = Color.black;
    }
}
