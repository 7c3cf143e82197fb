// Builds the scene `_2_Main`: the managers first (so their Awake runs before the screens that use
// them), the world (camera, background anchors, field, player, stars, edges, arrow pool and the
// background objects' points), then the canvas with the main screen, the game view, the three menus
// and the blockers, and the prefabs that the code instantiates.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static class Scene_2_Main
{
	/// <summary>
	/// Every per-stage list built here follows this order: the BGMs, the stage skins, the title
	/// loop, and each Sprites call that takes Stages. Reordering or adding a stage changes them all
	/// together.
	/// </summary>
	static readonly string[] Stages = { "Castle", "Sea", "Temple", "Polar", "GoldMt" };

	// 0 and 1 are the custom pictures, 2 to 9 are bought with stars, 10 to 18 are the challenges.
	static readonly string[] Skins = { "Photo1", "Photo2", "Circle", "Square", "Triangle", "Star", "Heart", "Moon", "Sun", "Cloud",
		"Share", "Play50", "Time90", "Play100", "Time120", "Play300", "Star5000", "Time180", "Star7500" };

	/// <summary>
	/// Set once at the start of Build. Every full-screen Ui call in the helpers reads them, so they
	/// must be assigned before any helper runs.
	/// </summary>
	static int W, H;

	public static void Build()
	{
		NewScene();
		W = Screen.width;
		H = Screen.height;

		// Managers -------------------------------------------------------------------------
		Go<_Data>("_Data");
		var skin = Go<_Manager_1_Skin>("_Manager_1_Skin");
		var sound = Go<_Manager_2_Sound>("_Manager_2_Sound");
		var internet = Go<_Manager_9_CheckInternet>("_Manager_9_CheckInternet");
		Go<_Manager_3_GooglePlay>("_Manager_3_GooglePlay");
		Go<_Manager_4_IAP>("_Manager_4_IAP");
		var ads = Go<_Manager_5_Ads>("_Manager_5_Ads");
		var video = Go<_Manager_6_RewardVideo>("_Manager_6_RewardVideo");
		Go<_Manager_7_FirebaseAnalytics>("_Manager_7_FirebaseAnalytics");
		// GoogleAnalyticsV4 and the manager are added to one object, so the reference below is
		// read from the same object.
		var analytics = Go("_Manager_8_GoogleAnalytics", null, 0, 0, typeof(GoogleAnalyticsV4), typeof(_Manager_8_GoogleAnalytics)).GetComponent<_Manager_8_GoogleAnalytics>();
		analytics.Analytics = analytics.GetComponent<GoogleAnalyticsV4>();

		SkinManager(skin);
		SoundManager(sound);
		internet.Prefab_Popup_NotReachable_Internet = NetworkPopup();
		ads.ID_InterAd_Android = "YOUR_INTERSTITIAL_AD_ID";
		ads.ID_Banner_Android = "YOUR_BANNER_AD_ID";
		video.ID_Android = "YOUR_REWARD_VIDEO_AD_ID";

		var ev = Go<_Main_Manager_1_Event>("_Main_Manager_1_Event");
		var background = Go<_Main_Manager_2_Background>("_Main_Manager_2_Background");
		var popups = Go<_Main_Manager_3_Popup>("_Main_Manager_3_Popup");
		var objects = Go<_Main_Manager_4_Object>("_Main_Manager_4_Object");
		Go<_Main_Manager_5_Mobile_BackButton>("_Main_Manager_5_Mobile_BackButton");
		var bgObjects = Go<_Main_Manager_6_BackgroundObject>("_Main_Manager_6_BackgroundObject");
		ev.Enable_Destroy = background.Enable_Destroy = popups.Enable_Destroy = objects.Enable_Destroy = bgObjects.Enable_Destroy = true;
		Popups(popups);
		BackgroundObjects(bgObjects);

		// World ----------------------------------------------------------------------------
		var camera = Go("_Main_Camera", null, 0, 0, typeof(Camera), typeof(_Main_Camera));
		// A half-height of 9.6 gives a view 19.2 units tall, which is 10.8 units wide at 9:16.
		camera.GetComponent<Camera>().orthographicSize = 9.6f;

		// The stage background (768 x 2048 px) is scaled to the 10.8 x 19.2 unit screen under it.
		background.Posi_Background = Go("Posi_Background", null, 0, 0);
		GameObject middle = Go("Hierarchy_Middle", null, 0, 0);
		background.Posi_SelectCharactor = Go("Posi_SelectCharactor", middle.transform, 0, 0);
		GameObject menuMask = Go("Mask", background.Posi_SelectCharactor.transform, 0, 0, typeof(SpriteRenderer), typeof(SpriteMask));
		// The same sprite serves as both the drawn shape and the mask shape.
		menuMask.GetComponent<SpriteRenderer>().sprite = menuMask.GetComponent<SpriteMask>().sprite = Sprite("Mask_Body", 64, 64);
		background.Mask_SelectCharactor = menuMask;

		GameObject field = Go("_Game_Field", null, 0, 0, typeof(SpriteRenderer), typeof(_Image));
		var fieldImage = field.GetComponent<_Image>();
		fieldImage.Type = _Image.Type_Skin.Stage;
		fieldImage.Prefabs_Sprite = Sprites("Field_", Stages, 600, 600);
		// The field starts with the first stage's sprite.
		field.GetComponent<SpriteRenderer>().sprite = fieldImage.Prefabs_Sprite[0];
		objects._Game_Field = field;

		GameObject anchor = Go("Anchor", null, 0, 0);
		_Game_Player_1_Data player = Player(anchor.transform);

		GameObject gold = Star("_1_Star_Gold", 5), silver = Star("_2_Star_Slivor", 3), bronze = Star("_3_Star_Bronze", 1);

		GameObject edges = Go("Edges", null, 0, 0);
		// The bands sit at +/-5 and are 2 thick, so their inner faces are at +/-4 and their outer
		// faces at +/-6. At a length of 12, the bands overlap at the corners and leave no gap.
		Edge("Edge_Top", edges.transform, 0, 5, 12, 2);
		Edge("Edge_Bottom", edges.transform, 0, -5, 12, 2);
		Edge("Edge_Left", edges.transform, -5, 0, 2, 12);
		Edge("Edge_Right", edges.transform, 5, 0, 2, 12);

		// The pool is a world object outside the canvas, holding the sprite arrows.
		GameObject pool = Go("Hierarchy_Pool_Arrow", null, 0, 0);

		// Canvas ---------------------------------------------------------------------------
		GameObject canvas = Ui("Canvas", null, W, H, W / 2f, H / 2f, typeof(Canvas));
		camera.GetComponent<_Main_Camera>().Hierarchy_Canvas = (RectTransform)canvas.transform;

		// Canvas children draw in order, later ones on top: the main screen first, then the game
		// view, the menus, and last the blockers.
		MainScreen(canvas.transform);

		GameObject game = Ui("GameScene", canvas.transform, W, H, 0, 0, typeof(_Game_Data), typeof(_Game_Manager_1_Menu));
		var gameData = game.GetComponent<_Game_Data>();
		gameData.Enable_Destroy = true;
		gameData.Player = player;
		GameView(game, pool, gold, silver, bronze, objects, ev);

		objects._MainScene_Menu_Option = OptionMenu(canvas.transform);
		objects._MainScene_Menu_Skin = SkinMenu(canvas.transform);
		objects._MainScene_Menu_Custom = CustomMenu(canvas.transform);

		// Added last, so both blockers lie over every screen and menu.
		Image blockScreen = Ui("BlockScreen", canvas.transform, W, H, 0, 0, typeof(Image)).GetComponent<Image>();
		blockScreen.color = Color.black;
		Image blockTouch = Ui("BlockTouch", canvas.transform, W, H, 0, 0, typeof(Image)).GetComponent<Image>();
		blockTouch.color = Color.clear;
		// A clear, disabled image: once enabled, it takes touches while drawing nothing.
		blockTouch.enabled = false;
		ev.BlockScreen = blockScreen;
		ev.BlockTouch = blockTouch;
	}

	// Managers ---------------------------------------------------------------------------------

	static void SkinManager(_Manager_1_Skin skin)
	{
		skin.Prefab_SpriteRenderer = StandIn.Player.Prefab("Prefab_SpriteRenderer", typeof(SpriteRenderer));
		skin.Prefab_Canvas = UiPrefab("Prefab_Canvas", 64, 64, typeof(Image));
		// With raycastTarget off, the skin images never take touches from the buttons under them.
		skin.Prefab_Canvas.GetComponent<Image>().raycastTarget = false;
		skin.Prefab_SpriteRenderer_Arrow = StandIn.Player.Prefab("Prefab_SpriteRenderer_Arrow", typeof(SpriteRenderer), typeof(_Game_Arrow_2_MainSprite));

		// Names keep a 7-character prefix before the part that analytics reads.
		skin.Skin_Player = new _Manager_1_Skin.SkinData_Player[Skins.Length];
		for (int i = 0; i < Skins.Length; i++)
			skin.Skin_Player[i] = new _Manager_1_Skin.SkinData_Player
			{
				Name = "Player_" + Skins[i],
				Prefab_Sprite_Idle = Sprite("Player_" + Skins[i] + "_Idle", 64, 64),
				Prefab_Sprite_HighScore = Sprite("Player_" + Skins[i] + "_HighScore", 64, 64),
				Prefab_Sprite_Dead = Sprite("Player_" + Skins[i] + "_Dead", 64, 64),
			};

		skin.Skin_Stage = new _Manager_1_Skin.SkinData_Stage[Stages.Length];
		for (int i = 0; i < Stages.Length; i++)
			skin.Skin_Stage[i] = new _Manager_1_Skin.SkinData_Stage { Prefab_Sprite_Stage = Sprite("Stage_" + Stages[i], 768, 2048) };

		skin.Prefabs_Sprite_Arrow_Idle = Sprites("Arrow_", Stages, 16, 64);
	}

	static void SoundManager(_Manager_2_Sound sound)
	{
		sound.Child_BGM = Go("Child_BGM", sound.transform, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
		sound.Child_BGM.loop = true;
		sound.BGMs_Game = new AudioClip[Stages.Length];
		// BGMs_Game[i] is the music for Stages[i].
		for (int i = 0; i < Stages.Length; i++) sound.BGMs_Game[i] = Clip("BGM_" + Stages[i], 60);

		sound.Prefab_Sound_Item = StandIn.Player.Prefab("Prefab_Sound_Item", typeof(AudioSource), typeof(_Sound));
		sound.Sound_GameOver_1_HighScoreFail = Clip("GameOver_HighScoreFail", 1.5f);
		sound.Sound_GameOver_2_HighScoreSuccess = new[] { Clip("GameOver_HighScoreSuccess_1", 1), Clip("GameOver_HighScoreSuccess_2", 2) };
	}

	// The network popup: a full-screen background holding "Popup" with its exit and "Text".
	static GameObject NetworkPopup()
	{
		GameObject root = UiPrefab("Prefab_Popup_NotReachable_Internet", 1080, 1920, typeof(Image));
		root.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		GameObject popup = Ui("Popup", root.transform, 800, 500, 0, 0, typeof(Image), typeof(_Popup));
		// Same corner rule as the popup prefabs: on this 500-high panel, the button spans y 130 to
		// 230, 20 px under the top edge.
		popup.GetComponent<_Popup>()._0_Button_Exit = Btn("_0_Button_Exit", popup.transform, 100, 100, 330, 180);
		Txt("Text", popup.transform, 700, 300, 0, -20, "Unable to verify network.");
		return root;
	}

	static void Popups(_Main_Manager_3_Popup m)
	{
		GameObject p;

		p = Popup<_Popup_1_Agree_2_BuySkin>("Prefab_Popup_1_BuySkin", true);
		Pic("Icon_Star", p.transform, 80, 80, -200, 40);
		p.GetComponent<_Popup_1_Agree_2_BuySkin>().Value_Price = Value("Value_Price", p.transform, 300, 80, 50, 40);
		m.Prefab_Popup_1_BuySkin = p;

		p = Popup<_Popup_1_Agree_1_RewardVideo_2_Star>("Prefab_Popup_2_BonusStar", true);
		Pic("Icon_Star", p.transform, 80, 80, -200, 40);
		p.GetComponent<_Popup_1_Agree_1_RewardVideo_2_Star>().Value_BonusStar = Value("Value_BonusStar", p.transform, 300, 80, 50, 40);
		// Both texts share one spot and start hidden.
		LangPic("Text_1_MainScen", p.transform, 700, 100, 0, 180).gameObject.SetActive(false);
		LangPic("Text_2_Skin", p.transform, 700, 100, 0, 180).gameObject.SetActive(false);
		m.Prefab_Popup_2_BonusStar = p;

		p = Popup<_Popup_1_Agree_1_RewardVideo_1_Time>("Prefab_Popup_3_BonusTime", true);
		LangPic("Text_BonusTime", p.transform, 700, 100, 0, 180);
		p.GetComponent<_Popup_1_Agree_1_RewardVideo_1_Time>().Timer_RemainTime = Timer("Timer_RemainTime", p.transform, 300, 80, 0, 40);
		m.Prefab_Popup_3_BonusTime = p;

		m.Prefab_Popup_4_ChallengeSkin = ChallengePopup<_Popup_2_ChallengeSkin>("Prefab_Popup_4_ChallengeSkin", false);

		p = Popup<_Popup>("Prefab_Popup_5_Agree", true);
		LangPic("Text_1_OpenStage", p.transform, 700, 100, 0, 100).gameObject.SetActive(false);
		m.Prefab_Popup_5_Agree = p;

		p = Popup<_Popup>("Prefab_Popup_6_Exit", false);
		// All three texts share one spot and start hidden.
		LangPic("Text_1_Fail_RemoveAds", p.transform, 700, 100, 0, 0).gameObject.SetActive(false);
		LangPic("Text_2_Fail_Restore", p.transform, 700, 100, 0, 0).gameObject.SetActive(false);
		LangPic("Text_3_Success_Restore", p.transform, 700, 100, 0, 0).gameObject.SetActive(false);
		m.Prefab_Popup_6_Exit = p;

		m.Prefab_Popup_7_ChallengeSkin_Open = ChallengePopup<_Popup_2_ChallengeSkin_1_Open>("Prefab_Popup_7_ChallengeSkin_Open", true);

		p = Popup<_Popup>("Prefab_Popup_8_Stage_Open", true);
		LangPic("Text_Stage_Open", p.transform, 700, 100, 0, 100);
		m.Prefab_Popup_8_Stage_Open = p;

		p = Popup<_Popup_3_ExitGame>("Prefab_Popup_9_ExitGame", true);
		LangPic("Text_ExitGame", p.transform, 700, 100, 0, 100);
		m.Prefab_Popup_9_ExitGame = p;
	}

	// A popup prefab: an 800 x 600 panel with its exit button, and its agree button when it has one.
	static GameObject Popup<T>(string name, bool agree) where T : _Popup
	{
		GameObject root = UiPrefab(name, 800, 600, typeof(Image), typeof(T));
		var popup = root.GetComponent<T>();
		// On the 800 x 600 panel, this 100 px button spans x 280 to 380 and y 180 to 280, which
		// keeps it 20 px inside the top-right corner.
		popup._0_Button_Exit = Btn("_0_Button_Exit", root.transform, 100, 100, 330, 230);
		if (agree) popup._0_Button_Agree = Btn("_0_Button_Agree", root.transform, 300, 120, 0, -200);
		return root;
	}

	// The skin and, under Child_Challenge, one inactive challenge per skin that a challenge opens.
	static GameObject ChallengePopup<T>(string name, bool agree) where T : _Popup_2_ChallengeSkin
	{
		GameObject root = Popup<T>(name, agree);
		var popup = root.GetComponent<T>();
		popup.Image_Skin = Pic("Image_Skin", root.transform, 128, 128, 0, 120);
		popup.Child_Challenge = Ui("Child_Challenge", root.transform, 700, 100, 0, -40).transform;
		LangPic("0", popup.Child_Challenge, 700, 100, 0, 0).gameObject.SetActive(false);
		// Child 0 is named "0", and children 1 to 9 are named "10" to "18", one for each challenge
		// skin. So child k, for k of 1 or more, belongs to skin k + 9; for example, child 1 is
		// skin 10 ("Share").
		for (int i = 10; i < Skins.Length; i++) LangPic(i.ToString(), popup.Child_Challenge, 700, 100, 0, 0).gameObject.SetActive(false);
		return root;
	}

	// The stage animations' prefabs and, under the manager, the points where they go.
	static void BackgroundObjects(_Main_Manager_6_BackgroundObject m)
	{
		Transform t = m.transform;
		m.Prefab_0_Dock = WorldPrefab("Prefab_0_Dock", Sprite("Boat", 160, 100), typeof(_Main_bgObj_2_Dock));
		m.Prefab_1_Fish = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			m.Prefab_1_Fish[i] = StandIn.Player.Prefab("Prefab_1_Fish_" + i, typeof(_Main_bgObj_1_Fish));
			var fish = m.Prefab_1_Fish[i].GetComponent<_Main_bgObj_1_Fish>();
			fish.Time_Display = 2;
			fish.Time_Interval = 3;
			for (int j = 0; j < 4; j++)
				Go("Fish_" + j, m.Prefab_1_Fish[i].transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Sprite("Fish_" + j, 80, 60);
		}
		m.Prefab_2_Bird = WorldPrefab("Prefab_2_Bird", Sprite("Bird", 60, 40), typeof(_Main_bgObj_0_Bird));
		m.Prefab_3_Penguin = StandIn.Player.Prefab("Prefab_3_Penguin", typeof(_Main_bgObj_3_Penguin));
		Go("Penguin", m.Prefab_3_Penguin.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Sprite("Penguin", 100, 100);
		m.Prefab_4_Light = WorldPrefab("Prefab_4_Light", Sprite("Light", 40, 40), typeof(_Main_bgObj_4_Light));

		m.Hierarchy_SpawnPosition_Bird = Go("Hierarchy_SpawnPosition_Bird", t, 7, 6);
		m.Hierarchy_SpawnPosition_Fish0 = Go("Hierarchy_SpawnPosition_Fish0", t, -2, -5.5f);
		m.Hierarchy_SpawnPosition_Fish1 = Go("Hierarchy_SpawnPosition_Fish1", t, 2.5f, -7);
		m.Hierarchy_Dock_Point0 = Go("Hierarchy_Dock_Point0", t, -3.5f, 5);
		m.Hierarchy_Dock_Point1 = Go("Hierarchy_Dock_Point1", t, 3.5f, 5);
		m.Hierarchy_Penguin_Point_Sliding = Go("Hierarchy_Penguin_Point_Sliding", t, 4, -4);
		m.Hierarchy_Penguin_Point_Diving = Go("Hierarchy_Penguin_Point_Diving", t, 1.5f, -4);
		m.Hierarchy_Penguin_Mask = Go("Hierarchy_Penguin_Mask", t, 1.5f, -6, typeof(SpriteRenderer));
		m.Hierarchy_Penguin_Mask.GetComponent<SpriteRenderer>().sprite = Sprite("Penguin_Mask", 300, 200);
		m.Hierarchy_Penguin_Water = Go("Hierarchy_Penguin_Water", t, 1.5f, -5, typeof(SpriteRenderer));
		m.Hierarchy_Penguin_Water.GetComponent<SpriteRenderer>().sprite = Sprite("Penguin_Water", 300, 100);
		m.Hierarchy_SpawnPositions_Light = new GameObject[4];
		// x steps by 2 from -3 (-3, -1, 1, 3), and y alternates 7, 6, 7, 6.
		for (int i = 0; i < 4; i++) m.Hierarchy_SpawnPositions_Light[i] = Go("Hierarchy_SpawnPositions_Light_" + i, t, -3 + 2 * i, 7 - (i % 2));
		m.SpawnBird_TimeInterval = 4;
		m.SpawnBird_Number = 5;
	}

	static GameObject WorldPrefab(string name, Sprite sprite, params Type[] more)
	{
		// SpriteRenderer always comes first, then the extra types in order; one extra type makes
		// an array of 2.
		var all = new Type[more.Length + 1];
		all[0] = typeof(SpriteRenderer);
		more.CopyTo(all, 1);
		GameObject root = StandIn.Player.Prefab(name, all);
		root.GetComponent<SpriteRenderer>().sprite = sprite;
		return root;
	}

	// World ------------------------------------------------------------------------------------

	// The player under the anchor that bounces on a new high score; its mask and custom body show
	// the custom pictures.
	static _Game_Player_1_Data Player(Transform anchor)
	{
		GameObject go = Go("Player", anchor, 0, 0, typeof(_Game_Player_1_Data), typeof(_Game_Player_Update_1_ETC), typeof(PolygonCollider2D), typeof(Rigidbody2D));
		var player = go.GetComponent<_Game_Player_1_Data>();
		player.Component_Mask = Go("Component_Mask", go.transform, 0, 0, typeof(SpriteMask)).GetComponent<SpriteMask>();
		player.Component_Mask.sprite = Sprite("Mask_Body", 64, 64);
		player.COmponent_Sprite_CustomBody = Go("COmponent_Sprite_CustomBody", go.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		player.COmponent_Sprite_CustomBody.sprite = Sprite("CustomBody", 64, 64);
		player.Col = go.GetComponent<PolygonCollider2D>();
		var points = new Vector2[8];
		// This builds a regular octagon with a radius of 0.28 units, one point every 45 degrees
		// counter-clockwise from straight up. For example, i = 2 gives (-0.28, 0).
		for (int i = 0; i < 8; i++) points[i] = Quaternion.Euler(0, 0, i * 45) * Vector3.up * 0.28f;
		player.Col.points = points;
		var update = go.GetComponent<_Game_Player_Update_1_ETC>();
		update.TRF = go.transform;
		update.Anchor = anchor;
		return player;
	}

	// A star that a visitor drops; it waits hidden until then.
	static GameObject Star(string name, int number)
	{
		GameObject go = Go(name, null, 0, 0, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(_Game_Star_0_Data));
		// Unity throws when a tag is not defined in the project's tag list, so "Star" must exist
		// there.
		go.tag = "Star";
		// Substring(3) removes the three-character "_1_"-style prefix, so "_1_Star_Gold" asks for
		// the sprite "Star_Gold". Star names must keep a prefix of exactly that length.
		go.GetComponent<SpriteRenderer>().sprite = Sprite(name.Substring(3), 48, 48);
		var col = go.GetComponent<CircleCollider2D>();
		col.radius = 0.24f;
		col.isTrigger = true;
		go.GetComponent<_Game_Star_0_Data>().Number_of_Star = number;
		go.SetActive(false);
		return go;
	}

	// A trigger band outside the arrows' spawn ring that takes back the arrows that leave.
	static void Edge(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject go = Go(name, parent, x, y, typeof(BoxCollider2D), typeof(_Game_arrow_5_CheckOut));
		var box = go.GetComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = true;
	}

	// An arrow: the pool grows with clones of it, each given its stage skin.
	static GameObject ArrowPrefab()
	{
		GameObject root = StandIn.Player.Prefab("Prefab_Arrow", typeof(_Game_Arrow_1_Data), typeof(_Game_Arrow_4_Update_ETC), typeof(AudioSource), typeof(BoxCollider2D), typeof(Rigidbody2D));
		// Like "Star", the "Arrow" tag must be defined in the project, or this assignment throws.
		root.tag = "Arrow";
		var arrow = root.GetComponent<_Game_Arrow_1_Data>();
		arrow.audioSource = root.GetComponent<AudioSource>();
		arrow.audioSource.clip = Clip("Arrow_Shot", 0.5f);
		arrow.Col = root.GetComponent<BoxCollider2D>();
		arrow.Col.isTrigger = true;
		((BoxCollider2D)arrow.Col).size = new Vector2(0.12f, 0.6f);
		arrow.TRF = root.transform;
		arrow.rigid2D = root.GetComponent<Rigidbody2D>();
		root.GetComponent<_Game_Arrow_4_Update_ETC>().data = arrow;
		return root;
	}

	// Main screen ------------------------------------------------------------------------------

	static void MainScreen(Transform canvas)
	{
		GameObject main = Ui("MainScene", canvas, W, H, 0, 0, typeof(_MainScene_1_Data));
		var m = main.GetComponent<_MainScene_1_Data>();
		m.Enable_Destroy = true;

		GameObject holdStar = Ui("HoldStar", main.transform, 400, 100, 0, 700);
		Pic("Icon_Star", holdStar.transform, 80, 80, -150, 0);
		m.Value_HoldStar = Value("Value_HoldStar", holdStar.transform, 250, 70, 50, 0, _Value.Array._1_Left);

		// HideButton reads these children by index: 0 option, 2 skin, 3 custom, 4 play (its child 0
		// fades), 5 remove ads, 6 reward video; 1 is the title, which fades.
		Transform buttons = Ui("Buttons", main.transform, W, H, 0, 0).transform;
		m.Button_Option = Btn("Button_Option", buttons, 120, 120, -370, 700);

		Image title = Pic("Title", buttons, 800, 300, 0, 380, null, typeof(_Title));
		var titleImage = title.GetComponent<_Title>();
		titleImage.Type = _Image.Type_Skin.Stage;
		// The flat array holds every language and stage pair. Adding a language or a stage changes
		// every index, so the index that picks the starting sprite below has to follow.
		titleImage.Prefabs_Sprite = new Sprite[Languages.Length * Stages.Length];
		for (int l = 0; l < Languages.Length; l++)
			for (int s = 0; s < Stages.Length; s++)
				titleImage.Prefabs_Sprite[l * Stages.Length + s] = Sprite("Title_" + Languages[l] + "_" + Stages[s], 800, 300);
		// Titles are stored as language * Stages.Length + stage, so index Stages.Length is
		// language 1 with stage 0. With 5 stages that is index 5; language 2 with stage 3 would be
		// index 13.
		title.sprite = titleImage.Prefabs_Sprite[Stages.Length];
		// A second _Title in the language list, so the title follows both the stage and the language.
		var titleLanguage = title.gameObject.AddComponent<_Title>();
		titleLanguage.Type = _Image.Type_Skin.Language;
		// Both _Title components share this one array, so each of them indexes the same
		// language-by-stage layout.
		titleLanguage.Prefabs_Sprite = titleImage.Prefabs_Sprite;

		// ExclamationMark is made a child of Button_Skin, not of Buttons, so the Buttons indexes
		// stay as listed above.
		m.Button_Skin = Btn("Button_Skin", buttons, 200, 200, -300, -420);
		// As a child of Button_Skin, the mark moves and hides along with that button.
		m.ExclamationMark = Pic("ExclamationMark", m.Button_Skin.transform, 60, 60, 80, 80, null, typeof(_ExcMark_Blink));
		m.Button_Custom = Btn("Button_Custom", buttons, 200, 200, 300, -420);
		m.Button_Play = Btn("Button_Play", buttons, 600, 300, 0, -20);
		// "Start" must stay child 0 of Button_Play, because that child is the one that fades.
		LangPic("Start", m.Button_Play.transform, 500, 120, 0, 0);
		m.Button_RemoveAds = Btn("Button_RemoveAds", buttons, 200, 120, -300, -660);
		m.Button_RewardVideo = Btn("Button_RewardVideo", buttons, 200, 120, 300, -660);
		// The timer below is centred at y -90 and spans -115 to -65, under the 120 px button,
		// which ends at -60.
		m.Button_RewardVideo.Icon = Pic("Icon", m.Button_RewardVideo.transform, 200, 120, 0, 0);
		m.Timer_RewardVideo = Timer("Timer_RewardVideo", m.Button_RewardVideo.transform, 200, 50, 0, -90);
	}

	// Game view --------------------------------------------------------------------------------

	static void GameView(GameObject game, GameObject pool, GameObject gold, GameObject silver, GameObject bronze, _Main_Manager_4_Object objects, _Main_Manager_1_Event ev)
	{
		Transform t = game.transform;
		var menu = game.GetComponent<_Game_Manager_1_Menu>();
		menu.Enable_Destroy = true;

		// Children 0 and 1: the arrow and visitor managers; 2: the joystick, which the code puts
		// back at index 2; then the pause button, the debug panel and the menus.
		var arrows = Ui("_Game_Manager_2_Arrow", t, 0, 0, 0, 0, typeof(_Game_Manager_2_Arrow)).GetComponent<_Game_Manager_2_Arrow>();
		arrows.Enable_Destroy = true;
		arrows.Prefab_Arrow = ArrowPrefab();
		arrows.Hierarchy_Pool_Arrow = pool;

		var item = Ui("_Game_Manager_3_Item", t, 0, 0, 0, 0, typeof(_Game_Manager_3_Item)).GetComponent<_Game_Manager_3_Item>();
		item.Enable_Destroy = true;
		item._1_Star_Gold = gold;
		item._2_Star_Slivor = silver;
		item._3_Star_Bronze = bronze;
		// The three chances add up to 100 (10 + 30 + 60).
		item._Persent_int_1_Gold = 10;
		item._Persent_int_2_Silvor = 30;
		item._Persent_int_3_Bronze = 60;

		// The clear full-screen image lets a touch anywhere on the view reach the joystick.
		GameObject joystick = Ui("_Game_Joystick", t, W, H, 0, 0, typeof(Image), typeof(_Game_Player_3_JoystickPad));
		joystick.GetComponent<Image>().color = Color.clear;
		GameObject child = Ui("Child_Joystick", joystick.transform, 300, 300, 0, 0);
		Pic("imgBackG", child.transform, 300, 300, 0, 0);
		Pic("imgStick", child.transform, 120, 120, 0, 0);
		joystick.GetComponent<_Game_Player_3_JoystickPad>().Child_Joystick = child;
		objects._Game_Joystick = joystick;

		menu.Button_Pause = Btn("Button_Pause", t, 120, 120, 370, 700);

		DebugPanel(t, arrows);

		menu.Menu_Pause = PauseMenu(t);
		menu.Menu_GameOver = GameOverMenu(t);

		// A shade, as the menus have, so that only Button_checkStart answers while it shows.
		GameObject tutorial = Ui("Hierarchy_Tutorial", t, W, H, 0, 0, typeof(Image), typeof(_Tutorial_PlayGame));
		tutorial.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		var tp = tutorial.GetComponent<_Tutorial_PlayGame>();
		tp.DragHand = Pic("DragHand", tutorial.transform, 150, 150, -300, -100);
		tp.Button_checkStart = Btn("Button_checkStart", tutorial.transform, 400, 150, 0, -500);
		// The tutorial starts hidden.
		tutorial.SetActive(false);
		ev.Hierarchy_Tutorial = tutorial;
	}

	// The pattern list button with one child button a pattern, and the free wave's interval and
	// number with their buttons.
	static void DebugPanel(Transform t, _Game_Manager_2_Arrow arrows)
	{
		GameObject panel = Ui("Debug", t, W, H, 0, 0);
		arrows.Debug_Button_ShowList = Btn("Debug_Button_ShowList", panel.transform, 120, 120, -370, 700);
		for (int i = 0; i < 16; i++)
			Btn("Pattern_" + (i + 1), arrows.Debug_Button_ShowList.transform, 100, 80, (i % 4) * 110, -130 - (i / 4) * 100);

		Click("_Debug_Button_Interval_Down", panel.transform, 80, 80, 160, 580, arrows._Debug_Button_Interval_Down);
		arrows.Debug_Text_Interval = Txt("Debug_Text_Interval", panel.transform, 100, 60, 260, 580, "0.05");
		Click("_Debug_Button_Interval_Up", panel.transform, 80, 80, 360, 580, arrows._Debug_Button_Interval_Up);
		Click("_Debug_Button_Number_Down", panel.transform, 80, 80, 160, 480, arrows._Debug_Button_Number_Down);
		arrows.Debug_Text_Number = Txt("Debug_Text_Number", panel.transform, 100, 60, 260, 480, "8");
		Click("_Debug_Button_Number_Up", panel.transform, 80, 80, 360, 480, arrows._Debug_Button_Number_Up);
	}

	// Starts active: it hides itself in Awake once its singleton is kept.
	static GameObject PauseMenu(Transform t)
	{
		GameObject go = Ui("Menu_Pause", t, W, H, 0, 0, typeof(_Game_Menu_Pause));
		var pause = go.GetComponent<_Game_Menu_Pause>();
		pause.Enable_Destroy = true;
		// OutSide comes before InSide, so InSide draws over it and takes the touches where the two
		// overlap.
		pause.OutSide = Btn("OutSide", go.transform, W, H, 0, 0);
		// Above the centre, so that the centre of OutSide stays free to tap.
		pause.InSide = Ui("InSide", go.transform, 700, 600, 0, 400, typeof(Image));
		pause.Button_Continue = Btn("Button_Continue", pause.InSide.transform, 400, 150, 0, 100);
		pause.Button_GoToMain = Btn("Button_GoToMain", pause.InSide.transform, 400, 150, 0, -150);
		pause.sprite_Countdonw_3 = Sprite("Countdown_3", 200, 250);
		pause.sprite_Countdonw_2 = Sprite("Countdown_2", 200, 250);
		pause.sprite_Countdonw_1 = Sprite("Countdown_1", 200, 250);
		// InSide spans y 100 to 700 (400 +/- 300), so this countdown at the centre lies outside
		// it, over OutSide.
		pause.Child_Countdown = Pic("Child_Countdown", go.transform, 200, 250, 0, 0, pause.sprite_Countdonw_3);
		pause.Child_Countdown.enabled = false;
		return go;
	}

	static GameObject GameOverMenu(Transform t)
	{
		GameObject go = Ui("Menu_GameOver", t, 900, 1400, 0, 0, typeof(Image), typeof(_Game_Menu_GameOver_0), typeof(_Game_Menu_GameOver_2_snsSharing));
		Transform g = go.transform;
		var over = go.GetComponent<_Game_Menu_GameOver_0>();

		over.Effect_Particle = Ui("Effect_Particle", g, 0, 0, 0, 450);
		Go("Particle_1", over.Effect_Particle.transform, -200, 0, typeof(ParticleSystem));
		Go("Particle_2", over.Effect_Particle.transform, 200, 0, typeof(ParticleSystem));

		over.Timer_Last = Timer("Timer_Last", g, 400, 100, 0, 520);
		over.Timer_High = Timer("Timer_High", g, 400, 80, 0, 400);
		Pic("Icon_GetStar", g, 60, 60, -380, 270);
		over.Value_GetStar = Value("Value_GetStar", g, 250, 70, -200, 270);
		Pic("Icon_BonusStar", g, 60, 60, 20, 270);
		over.Value_BonusStar = Value("Value_BonusStar", g, 250, 70, 200, 270);

		// Both ad buttons share one spot; the bonus button starts hidden below.
		over.Child_ContinueWithAds = Click("Child_ContinueWithAds", g, 500, 150, 0, 80, over.Button_ContinueWithAds).GetComponent<Image>();
		over.Child_BonusWithAds = Click("Child_BonusWithAds", g, 500, 150, 0, 80, over.Button_BonusWithAds).GetComponent<Image>();
		// These are Number_2 to Number_5, four children, all hidden.
		for (int x = 2; x <= 5; x++) Pic("Number_" + x, over.Child_BonusWithAds.transform, 100, 100, 180, 0).gameObject.SetActive(false);
		over.Child_BonusWithAds.gameObject.SetActive(false);
		// Lies over both ad buttons once they are used, taking their touches.
		over.Child_Cover = Ui("Child_Cover", g, 520, 170, 0, 80, typeof(Image)).GetComponent<Image>();
		// The cover is 520 x 170, 10 px wider on each side than the 500 x 150 ad buttons it lies
		// over.
		over.Child_Cover.gameObject.SetActive(false);

		// One pressed sprite per stage; all four buttons share this array.
		Sprite[] pressed = Sprites("Button_Pressed_", Stages, 200, 200);
		Button[] buttons =
		{
			Click("Button_Restart", g, 200, 200, -250, -180, over.Button_Restart, typeof(_Game_Menu_GameOver_1_Button)),
			Click("Button_GoToMain", g, 200, 200, 0, -180, over.Button_GoToMain, typeof(_Game_Menu_GameOver_1_Button)),
			Click("Button_snsSharing", g, 200, 200, 250, -180, over.Button_snsSharing, typeof(_Game_Menu_GameOver_1_Button)),
			Click("Button_GoogleRanking", g, 300, 150, 0, -420, over.Button_GoogleRanking, typeof(_Game_Menu_GameOver_1_Button)),
		};
		foreach (Button b in buttons) b.GetComponent<_Game_Menu_GameOver_1_Button>().Prefabs_Sprite_PressedImage = pressed;

		over.Debug_HidePopup = Click("Debug_HidePopup", g, 100, 100, 380, 630, over._Debug_Button_HidePopup).gameObject;

		// The game-over menu starts hidden.
		go.SetActive(false);
		return go;
	}

	// Menus ------------------------------------------------------------------------------------

	// A menu: a full-screen shade that takes the touches behind it and the "_Prefab_Base" panel
	// that grows in; it starts hidden.
	static GameObject Menu(string name, Transform canvas, Type type, out Transform panel)
	{
		GameObject go = Ui(name, canvas, W, H, 0, 0, typeof(Image), type);
		go.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		// The 1000 x 1500 panel sits centred on the shade.
		panel = Ui("_Prefab_Base", go.transform, 1000, 1500, 0, 0, typeof(Image)).transform;
		go.SetActive(false);
		return go;
	}

	static GameObject OptionMenu(Transform canvas)
	{
		GameObject go = Menu("_MainScene_Menu_Option", canvas, typeof(_MainScene_3_Option), out Transform b);
		var o = go.GetComponent<_MainScene_3_Option>();
		o.Button_Effect = Btn("Button_Effect", b, 250, 150, -200, 450);
		Pic("Check", o.Button_Effect.transform, 60, 60, 80, 0);
		o.Button_BGM = Btn("Button_BGM", b, 250, 150, 200, 450);
		Pic("Check", o.Button_BGM.transform, 60, 60, 80, 0);

		o.Language_Prev = Btn("Language_Prev", b, 100, 100, -380, 200);
		// The order of these names sets each Language_Images index.
		string[] names = { "Korean", "English", "Japanese", "ChineseSimplified", "French" };
		o.Language_Images = new Image[names.Length];
		for (int i = 0; i < names.Length; i++) o.Language_Images[i] = Pic("Language_" + names[i], b, 500, 100, 0, 200);
		o.Language_Next = Btn("Language_Next", b, 100, 100, 380, 200);

		o.Button_Review = Btn("Button_Review", b, 400, 120, 0, -50);
		o.Button_Restore = Btn("Button_Restore", b, 400, 120, 0, -220);
		o.Button_GoBack = Btn("Button_GoBack", b, 300, 120, 0, -550);
		return go;
	}

	static GameObject SkinMenu(Transform canvas)
	{
		GameObject go = Menu("_MainScene_Menu_Skin", canvas, typeof(_MainScene_Skin_0), out Transform b);
		var s = go.GetComponent<_MainScene_Skin_0>();
		Pic("Icon_Star", b, 70, 70, -180, 650);
		s.Star_Hold = Value("Star_Hold", b, 300, 70, 20, 650);

		s.Slot_Player = Carousel("Slot_Player", b, 280, _MainScene_Skin_1_SelectSkin.Type.Player, PlayerCard());
		s.Button_Slot_Player_Prev = Btn("Button_Slot_Player_Prev", b, 100, 120, -440, 280);
		s.Button_Slot_Player_Next = Btn("Button_Slot_Player_Next", b, 100, 120, 440, 280);
		s.Image_ExcMark_Player_Prev = Pic("Image_ExcMark_Player_Prev", b, 50, 50, -440, 380, null, typeof(_ExcMark_Blink));
		s.Image_ExcMark_Player_Next = Pic("Image_ExcMark_Player_Next", b, 50, 50, 440, 380, null, typeof(_ExcMark_Blink));

		s.Slot_Stage = Carousel("Slot_Stage", b, -250, _MainScene_Skin_1_SelectSkin.Type.Background, StageCard());
		s.Button_Slot_Stage_Prev = Btn("Button_Slot_Stage_Prev", b, 100, 120, -440, -250);
		s.Button_Slot_Stage_Next = Btn("Button_Slot_Stage_Next", b, 100, 120, 440, -250);
		s.Image_ExcMark_Stage_Prev = Pic("Image_ExcMark_Stage_Prev", b, 50, 50, -440, -150, null, typeof(_ExcMark_Blink));
		s.Image_ExcMark_Stage_Next = Pic("Image_ExcMark_Stage_Next", b, 50, 50, 440, -150, null, typeof(_ExcMark_Blink));

		s.Button_GoBack = Btn("Button_GoBack", b, 300, 100, 0, -650);
		return go;
	}

	// A carousel 840 px wide (cards 300 px apart), with its selected and total numbers below it.
	static _MainScene_Skin_1_SelectSkin Carousel(string name, Transform parent, float y, _MainScene_Skin_1_SelectSkin.Type type, GameObject card)
	{
		var c = Ui(name, parent, 840, 400, 0, y, typeof(_MainScene_Skin_1_SelectSkin)).GetComponent<_MainScene_Skin_1_SelectSkin>();
		c.type = type;
		c.Prefab_Button = card;
		// The numbers sit at y -240. They are 60 px tall (y -270 to -210), below the carousel's
		// bottom edge at -200.
		c.Value_Display_Select = Value("Value_Display_Select", c.transform, 120, 60, -80, -240);
		Pic("Slash", c.transform, 30, 60, 0, -240);
		c.Value_Display_Total = Value("Value_Display_Total", c.transform, 120, 60, 80, -240);
		return c;
	}

	// A player skin card: the custom pictures' Mask and CustomBody, the skin names from skin 2 on,
	// the price under "Star", the challenge progress, and the marks.
	static GameObject PlayerCard()
	{
		GameObject card = UiPrefab("Prefab_Button_Player", 240, 320, typeof(Image), typeof(_MainScene_Skin_2_DragButton));
		Transform t = card.transform;
		var d = card.GetComponent<_MainScene_Skin_2_DragButton>();

		// Mask and CustomBody, at 360 x 340, extend past the 240 x 320 card; both start hidden.
		GameObject mask = Pic("Mask", t, 360, 340, 0, 30, Sprite("Mask_Picture", 360, 340), typeof(Mask)).gameObject;
		mask.SetActive(false);
		Pic("CustomBody", t, 360, 340, 0, 30).gameObject.SetActive(false);

		Transform names = Ui("Child_Name", t, 240, 50, 0, -135).transform;
		// Skins 0 and 1 are the custom pictures and get no name image. Child i of Child_Name is
		// therefore skin i + 2; for example, child 0 is "Name_Circle".
		for (int i = 2; i < Skins.Length; i++) Pic("Name_" + Skins[i], names, 240, 50, 0, 0).gameObject.SetActive(false);
		Set(d, "Child_Name", names);

		GameObject star = Ui("Star", t, 200, 50, 0, -95);
		Pic("Icon_Star", star.transform, 40, 40, -80, 0);
		d.Value = Value("Value", star.transform, 150, 40, 20, 0);

		// Progress shares the y of "Star"; it starts hidden.
		GameObject progress = Pic("Progress", t, 200, 20, 0, -95).gameObject;
		d.ProgressBar = Pic("ProgressBar", progress.transform, 200, 20, -100, 0);
		// With the pivot at the left end and x at -100, the bar's left edge stays on the left end
		// of the 200 px track. Changing its width then grows it to the right only.
		d.ProgressBar.rectTransform.pivot = new Vector2(0, 0.5f);
		progress.SetActive(false);

		d.InfoMark = Pic("InfoMark", t, 40, 40, 95, 135);
		d.ExcMark = Pic("ExcMark", t, 40, 40, -95, 135, null, typeof(_ExcMark_Blink));
		return card;
	}

	// A stage card: the time left to open it and its marks.
	static GameObject StageCard()
	{
		GameObject card = UiPrefab("Prefab_Button_Stage", 240, 320, typeof(Image), typeof(_MainScene_Skin_2_DragButton));
		Transform t = card.transform;
		var d = card.GetComponent<_MainScene_Skin_2_DragButton>();
		d.NeedTime = Timer("NeedTime", t, 200, 50, 0, -135);
		d.InfoMark_Stage = Pic("InfoMark_Stage", t, 40, 40, 95, 135);
		d.ExcMark_Stage = Pic("ExcMark_Stage", t, 40, 40, -95, 135, null, typeof(_ExcMark_Blink));
		return card;
	}

	static GameObject CustomMenu(Transform canvas)
	{
		GameObject go = Menu("_MainScene_Menu_Custom", canvas, typeof(_MainScene_Custom_0), out Transform b);
		var c = go.GetComponent<_MainScene_Custom_0>();
		var tutorial = go.AddComponent<_MainScene_Custom_2_Tutorial>();

		// The picture under its 360 x 340 mask comes first, so the buttons lie over it.
		GameObject mask = Pic("Mask_Picture", b, 360, 340, 0, 300, null, typeof(Mask)).gameObject;
		// The mask is added before the buttons, so later siblings such as the buttons draw over
		// the picture.
		c.Mask_Picture = mask.GetComponent<Mask>();
		// At 581 x 604, the picture is larger than its 360 x 340 mask, so the mask crops it.
		GameObject picture = Ui("Image_Picture", mask.transform, 581, 604, 0, 0, typeof(Image), typeof(_MainScene_Custom_3_Image_Canvas), typeof(_MainScene_Custom_1_PictureButton));
		var pictureImage = picture.GetComponent<_MainScene_Custom_3_Image_Canvas>();
		pictureImage.Type = _Image.Type_Skin.Stage;
		pictureImage.Prefabs_Sprite = Sprites("Picture_", Stages, 581, 604);
		// Starts with the first stage's picture.
		picture.GetComponent<Image>().sprite = pictureImage.Prefabs_Sprite[0];
		c.Image_Picture = picture.GetComponent<Image>();

		c.Button_GoBack = Btn("Button_GoBack", b, 120, 120, 400, 650);
		c.Button_Image_Load = Btn("Button_Image_Load", b, 200, 100, -330, -30);
		c.Button_Image_Rotate_Clockwise_Anti = Btn("Button_Image_Rotate_Clockwise_Anti", b, 120, 100, -120, -30);
		c.Button_Image_Rotate_Clockwise = Btn("Button_Image_Rotate_Clockwise", b, 120, 100, 60, -30);
		c.Button_Image_Save = Btn("Button_Image_Save", b, 200, 100, 330, -30);

		// Each slot: child 0 the check, child 1 its frame, child 2 a mask holding the saved picture.
		c._Slots = new _Button[2];
		for (int i = 0; i < 2; i++)
		{
			// The two slots land at x = -200 and x = 200.
			c._Slots[i] = Btn("Slot_" + i, b, 300, 300, -200 + 400 * i, -350);
			Transform s = c._Slots[i].transform;
			Pic("Check", s, 60, 60, 110, 110);
			Pic("Frame", s, 300, 300, 0, 0);
			Transform slotMask = Pic("Mask", s, 360, 340, 0, 0, Sprite("Mask_Picture", 360, 340), typeof(Mask)).transform;
			// At 0.75, the 360 x 340 mask shows as 270 x 255, inside the 300 x 300 frame.
			slotMask.localScale = Vector3.one * 0.75f;
			Pic("Picture", slotMask, 100, 100, 0, 0);
		}
		c._SlotsCheck = new Image[0];
		// Same place and size as Slot_0 (x = -200 + 400 * 0). Added after the slots, it draws over
		// that slot.
		c.Cover_Slot0 = Pic("Cover_Slot0", b, 300, 300, -200, -350);

		tutorial.Button_Re = Btn("Button_Re", b, 120, 120, -400, 650);
		// Added after the buttons, it covers the whole 1000 x 1500 panel above them.
		tutorial.Tutorial = Pic("Tutorial", b, 1000, 1500, 0, 0).gameObject;
		tutorial.image_Button_Exit = c.Button_GoBack.GetComponent<Image>();
		tutorial.MaskedPicture = mask.transform;

		// Added after the tutorial picture, it draws over it as well.
		c.Background_Loading = Ui("Background_Loading", b, 1000, 1500, 0, 0, typeof(Image));
		c.Prefab_Loading = Ui("Prefab_Loading", b, 400, 200, 0, 0);
		Pic("Loading", c.Prefab_Loading.transform, 400, 100, 0, 0);
		Pic("Saving", c.Prefab_Loading.transform, 400, 100, 0, 0);

		Set(c, "Asset_ImagePicker", Ui("Asset_ImagePicker", b, 0, 0, 0, 0, typeof(Kakera.Unimgpicker)).GetComponent<Kakera.Unimgpicker>());

		// Over the whole menu while the tutorial shows: any touch closes it.
		tutorial.Tutorial_CheckTouch = Btn("Tutorial_CheckTouch", go.transform, W, H, 0, 0);
		return go;
	}
}
