/*
 * Shares a screenshot on Android. After the frame renders it saves a screenshot, waits, then opens
 * the system share chooser with an ACTION_SEND intent carrying the image as a file URI.
 * isProcessing blocks a second share until the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Game_Menu_GameOver_2_snsSharing : MonoBehaviour
{
	bool isProcessing;

	//Sharing
	string ScreenshotName = "GoodCircle_DodgeArrow_ScreenShot.png";

	public void _Sharing()
	{
		if (isProcessing == true)
			return;

		StopCoroutine("Coroutione_Sharing_Android");
		StartCoroutine("Coroutione_Sharing_Android");
	}

	IEnumerator Coroutione_Sharing_Android()
	{
		isProcessing = true;

		yield return new WaitForEndOfFrame();

		string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;

		// On device a relative name lands under persistentDataPath, matching screenShotPath; the
		// realtime wait gives the write time to finish even at timeScale 0.
		ScreenCapture.CaptureScreenshot(ScreenshotName);

		yield return new WaitForSecondsRealtime(1);

		// In the editor only the screenshot is taken.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenShotPath);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

			intentObject.Call<AndroidJavaObject>("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your result");
			currentActivity.Call("startActivity", chooser);

			yield return new WaitForSecondsRealtime(1);
		}

		isProcessing = false;
	}
}
