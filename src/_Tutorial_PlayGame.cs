/*
 * Shows a tutorial overlay in which a hand image wanders between two points until
 * Button_checkStart reports a touch. On that touch it sets Time.timeScale to 1, stops the
 * animation, and deactivates itself. Each enable adds one to the PlayerPrefs counter
 * Number_Tutorial, up to 3. The hand moves with unscaled time, so it still animates while
 * timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Tutorial_PlayGame : MonoBehaviour
{
    public _Button Button_checkStart;
    public Image DragHand;

    public Vector2 DragHand_Position_Start = new Vector2(-300, -100);
    public Vector2 DragHand_Position_End = new Vector2(300, -100);
    public float DragHand_Time_move = 1;
    public float DragHand_Time_Disapper = 0.5f;
    public float DragHand_Time_Restart = 0.5f;
    public float DragHand_moveSpeed = 5f;

    IEnumerator Coroutine;

    private void OnEnable()
    {
        int number = PlayerPrefs.GetInt("Number_Tutorial", 0);
        // The counter saturates: values 0, 1 and 2 become 1, 2 and 3, and 3 stays 3.
        if (number < 3) PlayerPrefs.SetInt("Number_Tutorial", number + 1);
    }

    private void Update()
    {
        if (Button_checkStart._CheckTouch())
        {
            Time.timeScale = 1;

            if (Coroutine != null)
            {
                StopCoroutine(Coroutine);
                Coroutine = null;
            }
            gameObject.SetActive(false);
            return;
        }

        // Starts the hand coroutine once; it loops until the touch stops it.
        if (Coroutine != null) return;
        Coroutine = Coroutine_DragHand();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutine_DragHand()
    {
        DragHand.transform.localPosition = DragHand_Position_Start;
        DragHand.color = Color.white;
        Transform TRF_DragHand = DragHand.transform;

        while (true)
        {
            // This first dt only feeds the loop test, which ends a leg when the hand is within one
            // frame's step of its target.
            float dt = Time.unscaledDeltaTime;
            float zRota = 0f;
            Vector3 HandToDest = DragHand_Position_End - (Vector2)TRF_DragHand.localPosition;

            while (DragHand_moveSpeed * dt <= HandToDest.magnitude)
            {
                yield return null;
                dt = Time.unscaledDeltaTime;


                //5도씩 변경
                zRota += Random.Range(-5f, 5f);
                // zRota is a random walk clamped to ±45 degrees. Turning the direction by at most
                // 45 degrees keeps part of each step pointing at the target, so the hand wobbles
                // but still arrives.
                if (zRota >= 45)
                {
                    zRota = 45;
                }
                else if (zRota <= -45)
                {
                    zRota = -45;
                }
                HandToDest = Quaternion.Euler(0, 0, zRota) * (DragHand_Position_End - (Vector2)TRF_DragHand.localPosition);
                TRF_DragHand.localPosition += HandToDest.normalized * DragHand_moveSpeed * dt;
            }

            // zRota is not reset here, so the return leg starts with the tilt left from the
            // outward leg.
            HandToDest = DragHand_Position_Start - (Vector2)TRF_DragHand.localPosition;
            while (DragHand_moveSpeed * dt <= HandToDest.magnitude)
            {
                yield return null;
                dt = Time.unscaledDeltaTime;

                zRota += Random.Range(-5f, 5f);
                if (zRota >= 45)
                {
                    zRota = 45;
                }
                else if (zRota <= -45)
                {
                    zRota = -45;
                }
                HandToDest = Quaternion.Euler(0, 0, zRota) * (DragHand_Position_Start - (Vector2)TRF_DragHand.localPosition);
                TRF_DragHand.localPosition += HandToDest.normalized * DragHand_moveSpeed * dt;
            }
        }
    }
}
