/*
 * Pulses the alpha of the Image on the same GameObject while that Image is enabled: each blink
 * fades it from opaque white to transparent, back to opaque, and then holds for Timer_Stay
 * seconds. Update runs one blink coroutine at a time and starts a new one after the coroutine
 * clears its handle. Disabling the Image or the component stops the blink wherever its alpha has
 * reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _ExcMark_Blink : MonoBehaviour
{
    Image Image_ExcMark;
    IEnumerator Coroutine;
    public float Timer_FadeOut = 0.5f;
    public float Timer_FadeIn = 0.5f;
    public float Timer_Stay = 2f;

    private void Awake()
    {
        Image_ExcMark = GetComponent<Image>();
    }

    private void OnDisable()
    {
        if (Coroutine != null)
        {
            StopCoroutine(Coroutine);
            Coroutine = null;
        }
    }

    private void Update()
    {
        if (!Image_ExcMark.enabled)
        {
            if (Coroutine != null)
            {
                StopCoroutine(Coroutine);
                Coroutine = null;
            }
            return;
        }
        if (Coroutine != null)
        {
            return;
        }
        Coroutine = Coroutine_Blink();
        StartCoroutine(Coroutine);
    }

    IEnumerator Coroutine_Blink()
    {
        Image_ExcMark.color = Color.white;
        float timer = Timer_FadeOut;
        while (timer > 0)
        {
            yield return null;
            float dt = Time.deltaTime;
            timer -= dt;
            // Subtracting Color.black scaled by dt / Timer_FadeOut lowers only alpha, by this
            // frame's share of the fade; e.g. a 0.5 s fade with 0.1 s frames removes 0.2 per
            // frame.
            Image_ExcMark.color -= Color.black * (dt / Timer_FadeOut);
        }

        // Snaps to exact transparency because the last frame can overshoot below zero.
        Image_ExcMark.color = new Color(1, 1, 1, 0);

        timer = Timer_FadeIn;
        while (timer > 0)
        {
            yield return null;
            float dt = Time.deltaTime;
            timer -= dt;
            Image_ExcMark.color += Color.black * (dt / Timer_FadeIn);
        }

        Image_ExcMark.color = Color.white;

        yield return new WaitForSeconds(Timer_Stay);

        Coroutine = null;
    }
}
