/*
 * Places the chosen player and stage skins in the menu and refreshes every icon that shows them.
 * Each setter destroys the old instance, takes a new one from _Manager_1_Skin, parents and sizes
 * it, then updates the matching _Image icons. Start calls both setters once, after the canvas rect
 * is read.
 */
using System.Collections.Generic;
using UnityEngine;

public class _Main_Manager_2_Background : _Singleton<_Main_Manager_2_Background>
{
	// Out_Sources
	public GameObject Posi_SelectCharactor;
	[HideInInspector] public GameObject Skin_Player;
	public GameObject Posi_Background;
	[HideInInspector] public GameObject Skin_BG;
	public GameObject Field, Mask_Field, Mask_SelectCharactor;
	private Rect canvasRect;
	/// <summary>
	/// Icon caches, filled on first use and then reused.
	/// </summary>
	private List<_Image> listImage_Player = new List<_Image>(), listImage_Stage = new List<_Image>();

	private void Start()
	{
		canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>().rect;
		SetSkin_Player();
		SetSkin_BG();
	}

	public void SetSkin_Player()
	{
		// Destroy old one
		if (Skin_Player != null)
		{
			Destroy(Skin_Player);
		}

		// Set new skin
		Skin_Player = _Manager_1_Skin._Instance.GetSkin_Player_BG();

		// Set position in menu
		Skin_Player.transform.SetParent(Posi_SelectCharactor.transform);
		// Sorting order 4 draws the player skin above the background, which is set to -6.
		Skin_Player.GetComponent<SpriteRenderer>().sortingOrder = 4;

		int index = _Data._Instance.SkinIndex_Player;
		// Skins 0 and 1 copy the transform of their slot in the custom menu, with the position
		// divided by 100, and are drawn only inside the mask. Other indices use a fixed scale at
		// the holder's origin, unmasked.
		if (index < 2)
		{
			Mask_SelectCharactor.SetActive(true);

			GameObject slot = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>()._Slots[index].transform.GetChild(2).GetChild(0).gameObject;
			Skin_Player.transform.localPosition = slot.transform.localPosition / 100f;
			Skin_Player.transform.localEulerAngles = slot.transform.localEulerAngles;
			Skin_Player.transform.localScale = slot.transform.localScale;
			Skin_Player.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
		}
		else
		{
			Mask_SelectCharactor.SetActive(false);

			// Scale
			Skin_Player.transform.localScale = new Vector3(1.1347656f, 1.1705426f, 1);

			Skin_Player.transform.localPosition = Vector3.zero;
			Skin_Player.transform.localEulerAngles = Vector3.zero;
		}
		SetIcon_Player();
	}

	public void SetIcon_Player()
	{
		// Get Imges of icons
		if (listImage_Player.Count == 0)
		{
			// FindObjectsOfTypeAll also returns inactive objects, so icons in hidden menus are
			// cached too. The search only repeats while the cache is still empty.
			_Image[] images = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];
			for (int i = 0; i < images.Length; i++)
			{
				if (images[i].Type == _Image.Type_Skin.Player)
				{
					listImage_Player.Add(images[i]);
				}
			}
		}

		// Set Imges of icons with new skin value
		int index = _Data._Instance.SkinIndex_Player;
		for (int i = 0; i < listImage_Player.Count; i++)
		{
			listImage_Player[i]._SetImage(index);
		}
	}

	public void SetSkin_BG()
	{
		// Destroy old one
		if (Skin_BG != null)
		{
			Destroy(Skin_BG);
		}

		// Set new skin
		_Manager_1_Skin SkinManager = _Manager_1_Skin._Instance;
		Skin_BG = SkinManager.GetSkin_Stage();

		// Set position in menu
		Skin_BG.transform.SetParent(Posi_Background.transform);
		// A fixed scale fits the stage skin to its holder.
		Skin_BG.transform.localScale = new Vector3(1.40625f, 0.9375f, 1);
		Skin_BG.GetComponent<SpriteRenderer>().sortingOrder = -6;

		// The game music restarts on every background change.
		_Manager_2_Sound._Instance.RunBGM_Game();

		SetIcon_Stage();
	}

	public void SetIcon_Stage()
	{
		// Get Imges of icons
		if (listImage_Stage.Count == 0)
		{
			_Image[] images = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];
			for (int i = 0; i < images.Length; i++)
			{
				if (images[i].Type == _Image.Type_Skin.Stage)
				{
					listImage_Stage.Add(images[i]);
				}
			}
		}

		// Set Imges of icons with new skin value
		int index = _Data._Instance.SkinIndex_Stage;
		for (int i = 0; i < listImage_Stage.Count; i++)
		{
			listImage_Stage[i]._SetImage(index);
		}
	}
}
