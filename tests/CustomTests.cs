// The custom picture.
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomTests : Game
{
	/// <summary>
	/// Every lookup below is a path under the custom menu's base object, built by appending to this
	/// prefix.
	/// </summary>
	const string B = "Canvas/_MainScene_Menu_Custom/_Prefab_Base/";

	/// <summary>
	/// Writes a blank w by h texture, encoded as PNG, into the Data folder and returns the full
	/// path; the "pick" step takes that path as the chosen photo, so its width shows up on the
	/// loaded sprite.
	/// </summary>
	string Png(string name, int w, int h)
	{
		string file = Path.Combine(Data, name);
		File.WriteAllBytes(file, new Texture2D(w, h).EncodeToPNG());
		return file;
	}

	static Image Picture { get { return Get<Image>(B + "Mask_Picture/Image_Picture"); } }
	static Image Slot(int i) { return Get<Image>(B + "Slot_" + i + "/Mask/Picture"); }
	/// <summary>
	/// A slot counts as selected when its Check image is enabled, not when the object exists.
	/// </summary>
	static bool Checked(int i) { return Get<Image>(B + "Slot_" + i + "/Check").enabled; }

	// The picture's box (sides swapped at a quarter turn) holds the mask's box.
	static void Covers()
	{
		RectTransform mask = Get<RectTransform>(B + "Mask_Picture"), pic = Picture.rectTransform;
		Vector2 size = pic.rect.size * pic.lossyScale.x;
		if (Mathf.Abs(pic.localEulerAngles.z - 90) < 1 || Mathf.Abs(pic.localEulerAngles.z - 270) < 1) size = new Vector2(size.y, size.x);
		// Only lossyScale.x is used, so both boxes are taken as evenly scaled; over is the
		// half-slack on each axis. Example: picture 200 by 100, mask 100 by 100, both at scale 1,
		// gives over (50, 0), so the picture's centre may sit up to 50 off sideways and not at all
		// vertically; 0.01 absorbs float error.
		Vector2 over = (size - mask.rect.size * mask.lossyScale.x) / 2, d = pic.position - mask.position;
		Assert.True(Mathf.Abs(d.x) <= over.x + 0.01f && Mathf.Abs(d.y) <= over.y + 0.01f, "mask uncovered: " + size + " at " + d);
	}

	[Fact]
	public void APickedPhotoIsPlacedSavedInTheSelectedSlotWornByThePlayerAndKept()
	{
		Home();
		Do("tap Button_Custom", "wait 0.5");
		Assert.NotNull(Find(B + "Tutorial"));
		// A Button_Re tap between check touches leaves the tutorial up; only a second check touch
		// removes it.
		Do("tap Tutorial_CheckTouch", "wait 0.1", "tap Button_Re", "wait 0.1");
		Assert.NotNull(Find(B + "Tutorial"));
		Do("tap Tutorial_CheckTouch", "wait 0.1");
		Assert.Null(Find(B + "Tutorial"));

		// Nothing picked: the loading cover closes and nothing changes.
		Do("tap Button_Image_Load", "wait 0.2");
		Assert.Null(Find(B + "Background_Loading"));
		// A clear colour means no photo is shown.
		Assert.Equal(Color.clear, Picture.color);

		Do("pick " + Png("wide.png", 80, 40), "tap Button_Image_Load", "wait 0.2");
		Assert.Equal((80, Color.white), (Picture.sprite.texture.width, Picture.color));
		Covers();
		float x = Picture.transform.position.x, scale = Picture.transform.localScale.x;
		Do("drag Image_Picture 60 0", "wait 0.25");
		Assert.Equal(x + 60, Picture.transform.position.x, 1);
		// A drag far past the edge must be held back, which Covers then proves.
		Do("drag Image_Picture -1000 0", "wait 0.25");
		Covers();
		Do("pinch Image_Picture 150", "wait 0.25");
		Assert.Equal(scale + 1, Picture.transform.localScale.x, 2);
		// Two clockwise taps and one anticlockwise tap make a net single clockwise quarter turn,
		// which the assertion reads as 270 in localEulerAngles.z.
		Do("tap Button_Image_Rotate_Clockwise", "wait 0.1", "tap Button_Image_Rotate_Clockwise", "wait 0.1", "tap Button_Image_Rotate_Clockwise_Anti", "wait 0.1");
		Assert.Equal(270, Picture.transform.localEulerAngles.z, 1);
		Covers();

		Do("tap Button_Image_Save", "wait 0.2");
		// The file name and the keys end in 1 because slot 1 is the selected slot when saving.
		Assert.True(File.Exists(Path.Combine(Data, "Texture_CustomPicture1")));
		Assert.Equal(270, PlayerPrefs.GetFloat("Key_zRota1"), 1);
		Assert.Equal(scale + 1, PlayerPrefs.GetFloat("Key_Scale1"), 2);
		Sprite photo = Slot(1).sprite;
		Assert.Equal(80, photo.texture.width);

		// Locked slot 0 shows its challenge; once open it can be selected.
		Do("tap Slot_0", "wait 0.5");
		Assert.NotNull(Find("Canvas/Prefab_Popup_4_ChallengeSkin(Clone)/Child_Challenge/0"));
		Do("tap _0_Button_Exit", "wait 0.5");
		Assert.True(Checked(1));
		// Opens player skin 0 straight through the data; the menu is then left and reopened before
		// slot 0 can be selected.
		_Data._Instance._OpenSkin_Player(0);
		Do("tap Button_GoBack", "wait 0.5", "tap Button_Custom", "wait 0.5", "tap Slot_0", "wait 0.1");
		Assert.True(Checked(0) && !Checked(1));

		// Player skin 1 wears slot 1's picture, on the menu and in play.
		Do("tap Button_GoBack", "wait 0.5", "tap Button_Skin", "wait 0.5", "tap Button_Slot_Player_Prev", "wait 1", "tap Button_GoBack", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("SkinIndex_Player"));
		// Assert.Same demands the very texture object saved for slot 1, not an equal copy.
		Assert.Same(photo.texture, Find("Posi_SelectCharactor").transform.Find("Prefab_SpriteRenderer(Clone)").GetComponent<SpriteRenderer>().sprite.texture);
		Do("tap Button_Play", "wait 1");
		Assert.Same(photo.texture, Get<SpriteRenderer>("Anchor/Player/MainImage").sprite.texture);

		// A later start shows it again; saving with no photo loaded clears the slot.
		Launch();
		Player.Wait(3);
		Do("tap Button_Custom", "wait 0.5");
		Assert.Equal((80, Color.white), (Slot(1).sprite.texture.width, Slot(1).color));
		Do("tap Button_Image_Save", "wait 0.2");
		Assert.Equal(Color.clear, Slot(1).color);
		Assert.False(File.Exists(Path.Combine(Data, "Texture_CustomPicture1")));
	}
}
