/*
 * Makes the object twinkle forever. After a random pause it jumps to a random local position
 * inside a unit circle. It then grows from zero to full scale over time_Blink seconds, shrinks
 * back to zero, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _Main_bgObj_4_Light : _Main_BackgroundObject
{
    Transform trf;
    float time_Blink = 0.5f;
    float time_Slip = 1f;

    private void Awake()
    {
        trf = transform;

        // Starts at zero scale, so the object is invisible until the first pause ends.
        trf.localScale = Vector3.zero;

        StartCoroutine(Coroutine_Animation());
    }

    IEnumerator Coroutine_Animation()
    {
        while (true)
        {
            // The integer Range excludes 11, so the pause is one of ten steps from 0.1 to 1.0 s.
            time_Slip = 0.1f * Random.Range(1, 11);
            yield return new WaitForSeconds(time_Slip);
            trf.localPosition = Random.insideUnitCircle;

            while (trf.localScale.x < 1)
            {
                yield return null;
                trf.localScale += Vector3.one * (Time.deltaTime / time_Blink);
            }
            trf.localScale = Vector3.one;

            while (trf.localScale.x > 0)
            {
                yield return null;
                trf.localScale -= Vector3.one * (Time.deltaTime / time_Blink);
            }
            trf.localScale = Vector3.zero;
        }
    }
}
