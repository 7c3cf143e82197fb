/*
 * Plays the object's children as a frame animation. For Time_Display seconds it shows one child at
 * a time, in order, each for an equal slice of time. Then it hides all of them for Time_Interval
 * seconds and repeats. Start collects the children and hides them, and Update advances the timer.
 */
using UnityEngine;

public class _Main_bgObj_1_Fish : _Main_BackgroundObject
{
    GameObject[] Child_Object_Fish;

    public float Time_Display;
    public float Time_Interval;

    float timer;

    float Time_Interval_Sprite;
    int Index_Sprite = -1;

    private void Start()
    {
        int count_Child = transform.childCount;


        Child_Object_Fish = new GameObject[count_Child];
        for (int i = 0; i < count_Child; i++)
        {
            Child_Object_Fish[i] = transform.GetChild(i).gameObject;
            Child_Object_Fish[i].SetActive(false);
        }
    }

    private void Update()
    {
        _1_Control();
    }

    void _1_Control()
    {
        // Recomputed whenever Time_Display changes; e.g. Time_Display 2 with 4 children gives 0.5
        // s per child, so timer 1.2 shows child index 2.
        if (Time_Interval_Sprite != Time_Display / Child_Object_Fish.Length)
        {
            Time_Interval_Sprite = Time_Display / Child_Object_Fish.Length;
        }


        timer += Time.deltaTime;
        if (timer < Time_Display)
        {
            if ((int)(timer / Time_Interval_Sprite) != Index_Sprite)
            {
                Index_Sprite = (int)(timer / Time_Interval_Sprite);
                _2_SetDisableAllChild();
                transform.GetChild(Index_Sprite).gameObject.SetActive(true);
            }
            return;
        }
        if (timer < Time_Display + Time_Interval)
        {
            // Hides the children once on entering the gap; Index_Sprite -1 marks that they are
            // already hidden.
            if (Index_Sprite != -1)
            {
                Index_Sprite = -1;
                _2_SetDisableAllChild();
            }
            return;
        }

        // Subtracting the period instead of zeroing keeps the leftover time, so the cycle does not
        // drift.
        timer -= Time_Display + Time_Interval;
    }

    void _2_SetDisableAllChild()
    {
        int i = transform.childCount;
        for (int j = 0; j < i; j++) Child_Object_Fish[j].SetActive(false);
    }
}
