/*
 * Every frame, sizes the image natively and keeps the pressed sprite matched to the stage skin
 * index, which must lie within the array. A fresh SpriteState replaces all state sprites, leaving
 * only pressedSprite set.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Game_Menu_GameOver_1_Button : MonoBehaviour
{
	public Sprite[] Prefabs_Sprite_PressedImage;

	Button button;
	_Data data;
	Image image;

	private void Update()
	{
		if (Prefabs_Sprite_PressedImage.Length == 0)
			return;

		if (button == null)
			button = GetComponent<Button>();
		if (data == null)
			data = _Data._Instance;
		if (image == null)
			image = GetComponent<Image>();

		image.SetNativeSize();

		int index = data.SkinIndex_Stage;

		if (button.spriteState.pressedSprite == Prefabs_Sprite_PressedImage[index])
			return;

		SpriteState spriteState = new SpriteState();
		spriteState.pressedSprite = Prefabs_Sprite_PressedImage[index];
		button.spriteState = spriteState;
	}
}
