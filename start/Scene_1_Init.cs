// Builds the scene `_1_Init`: the intro slides, the loading text, the loading bar with its frame and
// the flipping arrow, and the _Init_ components that play the intro and load `_2_Main`.
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static class Scene_1_Init
{
	public static void Build()
	{
		NewScene();
		int W = Screen.width, H = Screen.height;

		GameObject init = new GameObject("_Init", typeof(_Init_0_Data), typeof(_Init_1_Loading), typeof(_Init_2_Fade), typeof(_Init_3_Load_MainScene), typeof(_Init_4_Event_IntroScene));
		var intro = init.GetComponent<_Init_4_Event_IntroScene>();

		Transform canvas = Ui("Canvas", null, W, H, W / 2f, H / 2f, typeof(Canvas)).transform;

		intro.Image_Intro_1_Top = Pic("Image_Intro_1_Top", canvas, 880, 500, 0, 520);
		intro.Image_Intro_2_Middle = Pic("Image_Intro_2_Middle", canvas, 880, 500, 0, 0);
		intro.Image_Intro_3_Bottom = Pic("Image_Intro_3_Bottom", canvas, 880, 500, 0, -520);
		intro.Image_Intro_4_End = Pic("Image_Intro_4_End", canvas, 880, 1500, 0, 0);

		intro.Text_Loading = Pic("Text_Loading", canvas, 400, 80, 0, -560);
		intro.Text_Loading.enabled = false;

		// The bar grows from its left end by its x scale; Base_End rides on its right end.
		GameObject bar = Ui("ProgressBar", canvas, 800, 40, 0, -660);
		bar.SetActive(false);
		Image progressBar = Pic("progressBar", bar.transform, 800, 40, -400, 0);
		progressBar.rectTransform.pivot = new Vector2(0, 0.5f);
		progressBar.transform.localScale = new Vector3(0, 1, 1);
		GameObject baseEnd = Ui("Base_End", progressBar.transform, 1, 1, 800, 0);

		Image outer = Pic("Outer", canvas, 820, 60, 0, -660);
		outer.gameObject.SetActive(false);

		intro.Sprite_1 = Sprite("Arrow_1", 60, 60);
		intro.Sprite_2 = Sprite("Arrow_2", 60, 60);
		Image arrow = Pic("arrow", canvas, 60, 60, -400, -660, intro.Sprite_1);
		arrow.gameObject.SetActive(false);

		Set(intro, "progressBar", progressBar);
		Set(intro, "Outer", outer);
		Set(intro, "arrow", arrow);
		Set(intro, "Base_End", baseEnd);
	}
}
