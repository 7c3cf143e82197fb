/*
 * Plays a one-time intro of fading images, then loads the scene "_2_Main" asynchronously behind an
 * animated progress bar. Start makes the four intro images transparent and hooks a low-memory
 * handler. It then checks the PlayerPrefs key Event_IntroScene: if the key exists, the intro is
 * skipped and loading starts at once. Otherwise the key is written and the intro coroutine runs,
 * ending by starting the same LoadScene coroutine. LoadScene keeps the new scene from activating
 * until the bar's x scale reaches exactly 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _Init_4_Event_IntroScene : MonoBehaviour
{
    public Image Image_Intro_1_Top;
    public Image Image_Intro_2_Middle;
    public Image Image_Intro_3_Bottom;
    public Image Image_Intro_4_End;
    public Image Text_Loading;

    [SerializeField] Image progressBar;
    [SerializeField] Image Outer;
    [SerializeField] Image arrow;
    public Sprite Sprite_1;
    public Sprite Sprite_2;
    [SerializeField] GameObject Base_End;

    string nextScene = "_2_Main";

    /// <summary>
    /// 메모리 부족 콜백
    /// </summary>
    private void lowMemory()
    {
        // Forces a full garbage collection, then asks Unity to unload assets that are no longer
        // referenced.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private void Start()
    {
        Image_Intro_1_Top.color = new Color(1, 1, 1, 0);
        Image_Intro_2_Middle.color = new Color(1, 1, 1, 0);
        Image_Intro_3_Bottom.color = new Color(1, 1, 1, 0);
        Image_Intro_4_End.color = new Color(1, 1, 1, 0);

        Application.lowMemory += lowMemory;

        // Only the presence of the key matters; the stored 0 is never read, so any saved value
        // skips the intro.
        if (PlayerPrefs.HasKey("Event_IntroScene"))
        {
            Text_Loading.enabled = true;
            StartCoroutine(LoadScene());
            return;
        }

        PlayerPrefs.SetInt("Event_IntroScene", 0);

        StopCoroutine("Coroutine_Event_IntroScene");//강제 멈추기 
        StartCoroutine("Coroutine_Event_IntroScene");
    }

    IEnumerator Coroutine_Event_IntroScene()
    {
        const float res = 1f;

        // Alpha rises by Time.deltaTime per frame, so each fade-in takes about one second; at 60
        // fps it gains about 0.0167 per frame.
        while (Image_Intro_1_Top.color.a < res)
        {
            yield return null;
            Image_Intro_1_Top.color += new Color(0, 0, 0, res) * Time.deltaTime;
        }

        // Setting Color.white clamps the last frame's overshoot to exactly opaque.
        Image_Intro_1_Top.color = Color.white;
        yield return new WaitForSeconds(0.5f);
        while (Image_Intro_2_Middle.color.a < res)
        {
            yield return null;
            Image_Intro_2_Middle.color += new Color(0, 0, 0, res) * Time.deltaTime;
        }

        Image_Intro_2_Middle.color = Color.white;
        yield return new WaitForSeconds(0.5f);
        while (Image_Intro_3_Bottom.color.a < res)
        {
            yield return null;
            Image_Intro_3_Bottom.color += new Color(0, 0, 0, res) * Time.deltaTime;
        }

        Image_Intro_3_Bottom.color = Color.white;
        yield return new WaitForSeconds(0.5f);

        // Only the top image's alpha controls this loop. All three images start at 1 and fall at
        // the same rate, so they reach zero together, and the lines after it set them to clear.
        while (Image_Intro_1_Top.color.a > 0)
        {
            yield return null;
            Image_Intro_1_Top.color -= new Color(0, 0, 0, res) * Time.deltaTime;
            Image_Intro_2_Middle.color -= new Color(0, 0, 0, res) * Time.deltaTime;
            Image_Intro_3_Bottom.color -= new Color(0, 0, 0, res) * Time.deltaTime;
        }

        Image_Intro_1_Top.color = Color.clear;
        Image_Intro_2_Middle.color = Color.clear;
        Image_Intro_3_Bottom.color = Color.clear;

        yield return new WaitForSeconds(0.5f);
        while (Image_Intro_4_End.color.a < res)
        {
            yield return null;
            Image_Intro_4_End.color += new Color(0, 0, 0, res) * Time.deltaTime;
        }

        Image_Intro_4_End.color = Color.white;
        yield return new WaitForSeconds(1f);
        while (Image_Intro_4_End.color.a > 0)
        {
            yield return null;
            Image_Intro_4_End.color -= new Color(0, 0, 0, res) * Time.deltaTime;
        }
        Image_Intro_4_End.color = Color.clear;

        Text_Loading.enabled = true;
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        // The arrow sits at Base_End's position and is put back there every frame; only its sprite
        // animates.
        arrow.transform.position = Base_End.transform.position;
        yield return null;

        progressBar.transform.parent.gameObject.SetActive(true);
        Outer.gameObject.SetActive(true);
        arrow.gameObject.SetActive(true);

        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        // With activation held back, Unity stops op.progress at 0.9 and isDone stays false until
        // allowSceneActivation is set, which is why the 0.9 branch below exists.
        op.allowSceneActivation = false;

        // timer is the Lerp fraction: it grows each frame, so the bar closes on its target faster
        // the longer it lags. It is reset to 0 once the bar catches up.
        float timer = 0.0f;
        float timer_Animation = 0.0f;
        while (!op.isDone)
        {
            yield return null;
            timer += Time.deltaTime;
            timer_Animation += Time.deltaTime;
            // Swaps between Sprite_1 and Sprite_2 every 0.1 s.
            if (timer_Animation >= 0.1f)
            {
                timer_Animation = 0.0f;
                if (arrow.sprite == Sprite_1) arrow.sprite = Sprite_2;
                else arrow.sprite = Sprite_1;
            }

            if (op.progress >= 0.9f)
            {
                // Mathf.Lerp clamps its fraction, so once timer reaches 1 the scale becomes
                // exactly 1 and the equality test passes; e.g. timer 0.3 moves the scale from 0.9
                // to 0.93.
                progressBar.transform.localScale = new Vector2(Mathf.Lerp(progressBar.transform.localScale.x, 1f, timer), 1f);
                arrow.transform.position = Base_End.transform.position;
                if (progressBar.transform.localScale.x == 1.0f) op.allowSceneActivation = true;
            }
            else
            {
                progressBar.transform.localScale = new Vector2(Mathf.Lerp(progressBar.transform.localScale.x, op.progress, timer), 1f);
                arrow.transform.position = Base_End.transform.position;
                // Resetting timer after catching up makes the next progress step start its Lerp
                // slowly again.
                if (progressBar.transform.localScale.x >= op.progress) timer = 0f;
            }
        }
    }
}
