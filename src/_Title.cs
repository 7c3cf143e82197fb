/*
 * Picks this object's Image sprite from Prefabs_Sprite by the user's language plus the stage skin
 * index, then sizes the Image to the sprite; the index argument is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Title : _Image
{
    Image image;

    public override void _SetImage(int index)
    {
        _Data data = _Data._Instance;
        index = 0;

        // Language offsets are five apart (Korean 0, English 5, ChineseSimplified 10,
        // ChineseTraditional 15, Japanese 20), and other languages use 0; e.g. English with
        // SkinIndex_Stage 2 uses sprite 7.
        if (data.UserLanguage == SystemLanguage.Korean)
        {
            index = 0;
        }
        else if (data.UserLanguage == SystemLanguage.English)
        {
            index = 5;
        }
        else if (data.UserLanguage == SystemLanguage.ChineseSimplified)
        {
            index = 10;
        }
        else if (data.UserLanguage == SystemLanguage.ChineseTraditional)
        {
            index = 15;
        }
        else if (data.UserLanguage == SystemLanguage.Japanese)
        {
            index = 20;
        }

        index += data.SkinIndex_Stage;

        if (image == null) image = GetComponent<Image>();

        image.sprite = Prefabs_Sprite[index];
        image.SetNativeSize();
    }
}
