using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The same as _Image, on a UI Image instead of a SpriteRenderer.
/// </summary>
public class _Image_Canvas : _Image
{
	protected Image image;

	public override void _SetImage(int index)
	{
		// Fetched lazily, so the sprite can be set before Awake-time lookups.
		if (image == null) image = GetComponent<Image>();

		image.sprite = Prefabs_Sprite[index];
	}
}
