/*
 * Repeats a slide-and-dive animation once Posi_Diving is set to a non-zero position. Update starts
 * the coroutine whenever none is running. The coroutine moves the object left to Posi_Diving and
 * rocks it about z. It then turns it toward 90 degrees while dropping it 3 units and waits 3 s.
 * Finally it resets the object to Posi_Sliding with no rotation and clears the handle, so Update
 * starts the next run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _Main_bgObj_3_Penguin : _Main_BackgroundObject
{
    GameObject[] Child_Object_Penguin;

    public Vector3 Posi_Sliding = Vector3.zero;
    public Vector3 Posi_Diving = Vector3.zero;

    public float Speed = 5f;
    public float Angle = 30f;

    IEnumerator Coroutine;

    private void Awake()
    {
        int count_Child = transform.childCount;

        Child_Object_Penguin = new GameObject[count_Child];
        Transform TRF = transform;
        for (int i = 0; i < count_Child; i++) Child_Object_Penguin[i] = TRF.GetChild(i).gameObject;
    }

    private void Update()
    {
        if (Posi_Diving == Vector3.zero) return;
        if (Coroutine != null) return;

        Coroutine = Cor_Animation();
        StartCoroutine(Coroutine);
    }

    IEnumerator Cor_Animation()
    {
        Transform TRF = transform;
        // Moves left at Speed units per second until it passes Posi_Diving's x, then snaps exactly
        // onto Posi_Diving.
        while (TRF.position.x > Posi_Diving.x)
        {
            yield return null;

            float dt = Time.deltaTime;
            TRF.position -= Vector3.right * Speed * dt;
        }

        TRF.position = Posi_Diving;

        // Rotation phases run at Angle degrees per second; with Angle 30 and a start at 0, rising
        // to 30 takes about 1 s, falling to -15 about 1.5 s, and rising to 45 about 2 s.
        float zRota = TRF.localEulerAngles.z;
        while (zRota < Angle)
        {
            yield return null;

            float dt = Time.deltaTime;
            zRota += Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = Angle;
        TRF.localEulerAngles = Vector3.forward * zRota;


        while (zRota > -Angle / 2)
        {
            yield return null;

            float dt = Time.deltaTime;
            zRota -= Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = -Angle / 2;
        TRF.localEulerAngles = Vector3.forward * zRota;


        while (zRota < Angle * 1.5f)
        {
            yield return null;

            float dt = Time.deltaTime;
            zRota += Angle * dt;
            TRF.localEulerAngles = Vector3.forward * zRota;
        }
        zRota = Angle * 1.5f;
        TRF.localEulerAngles = Vector3.forward * zRota;

        float H = TRF.position.y;
        while (H - TRF.position.y < 3f)
        {
            yield return null;

            float dt = Time.deltaTime;

            // Turns three times as fast, capped at 90 degrees, while sinking at Speed until 3
            // units below where the sinking began.
            if (zRota < 90)
            {
                zRota += Angle * 3 * dt;
                if (zRota >= 90) zRota = 90;
            }
            TRF.localEulerAngles = Vector3.forward * zRota;
            
            TRF.position -= Vector3.up * Speed * dt;
        }
        yield return new WaitForSeconds(3f);


        TRF.position = Posi_Sliding;
        TRF.localRotation = Quaternion.identity;
        Coroutine = null;
    }
    
}
