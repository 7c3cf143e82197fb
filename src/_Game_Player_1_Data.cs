/*
 * Keeps the player's position state and appearance. Position is stored as Posi_Scaled, an offset
 * in field-radius units, and world position is Field_Ori + Field_Radi * Posi_Scaled. The joystick
 * writes Posi_Scaled and the update component turns it into movement. DataInit measures the field
 * once, applies the chosen skin and recentres the player. SkinSetting rebuilds the in-game skin
 * object, with extra mask and layout steps for skin indices below 2.
 */
using UnityEngine;

public class _Game_Player_1_Data : MonoBehaviour
{
    [HideInInspector] public Vector2 Posi_Scaled;

    [HideInInspector] public float Field_Radi;
    [HideInInspector] public Vector3 Field_Ori;

    [HideInInspector] public GameObject MainImage;
    public SpriteMask Component_Mask;
    public SpriteRenderer COmponent_Sprite_CustomBody;
    public PolygonCollider2D Col;
    public Rigidbody2D rigid2D;

    [HideInInspector] public Vector3 Scale_Ori;
    private void Awake()
    {
        DataInit();

        // Every axis takes the current x scale times fixed per-axis ratios, and the result is kept
        // as Scale_Ori.
        transform.localScale = transform.localScale.x * new Vector3(1.1347656f, 1.1796875f, 1f);
        Scale_Ori = transform.localScale;
    }
    public void DataInit()
    {
        // A Field_Radi of zero means the field has not been measured yet, so it is read only once.
        if (Field_Radi == 0f)
        {
            SpriteRenderer FIELD = _Main_Manager_4_Object._Instance._Game_Field.GetComponent<SpriteRenderer>();
            // Example: a lossy scale of 1 and a sprite 600 pixels wide give 600 × 0.01 × 0.5 ×
            // 0.85 = 2.55.
            Field_Radi = FIELD.transform.lossyScale.x * FIELD.sprite.rect.width * 0.01f * 0.5f * 0.85f;
            Field_Ori = FIELD.transform.position;
        }

        // Indices 2 and above use stock skin sprites; lower indices only reset the background mask
        // colour.
        if (_Data._Instance.SkinIndex_Player >= 2)
        {
            if (_Main_Manager_2_Background._Instance.Skin_Player != null)
            {
                SpriteRenderer bgSprite = _Main_Manager_2_Background._Instance.Skin_Player.GetComponent<SpriteRenderer>();
                bgSprite.sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_Idle;
                bgSprite.color = Color.white;
            }

            if (MainImage != null)
            {
                MainImage.GetComponent<SpriteRenderer>().sprite = _Manager_1_Skin._Instance.Skin_Player[_Data._Instance.SkinIndex_Player].Prefab_Sprite_Idle;
            }
        }
        else if (_Main_Manager_2_Background._Instance.Skin_Player != null)
        {
            SpriteRenderer bgSprite = _Main_Manager_2_Background._Instance.Skin_Player.GetComponent<SpriteRenderer>();
            bgSprite.transform.parent.Find("Mask").GetComponent<SpriteRenderer>().color = Color.white;
        }


        // A zero offset places the player exactly at Field_Ori.
        Posi_Scaled = Vector3.zero;
        transform.position = Field_Ori + Field_Radi * (Vector3)Posi_Scaled;
    }
    public void SkinSetting()
    {
        if (MainImage != null)
        {
            // Destroy takes effect at frame end, so the old object lingers until then.
            Destroy(MainImage);
        }
        MainImage = _Manager_1_Skin._Instance.GetSkin_Player_inGame();
        MainImage.name = "MainImage";
        MainImage.transform.SetParent(transform);
        MainImage.transform.localPosition = Vector3.zero;
        MainImage.transform.localScale = Vector3.one;

        // The default order is -2; the custom branch raises it to -1 and draws the image only
        // inside the mask.
        MainImage.GetComponent<SpriteRenderer>().sortingOrder = -2;

        Component_Mask.enabled = false;
        COmponent_Sprite_CustomBody.enabled = false;
        if (_Data._Instance.SkinIndex_Player < 2)
        {
            Component_Mask.enabled = true;
            COmponent_Sprite_CustomBody.enabled = true;
            // Copies the rotation, scale and position of the matching customisation slot's image
            // so the in-game body matches the menu. Position is divided by 100 and scaled by the
            // same per-axis ratios, with z set to 1.
            UnityEngine.UI.Image chIMG = _Main_Manager_4_Object._Instance._MainScene_Menu_Custom.GetComponent<_MainScene_Custom_0>()._Slots[_Data._Instance.SkinIndex_Player].transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
            MainImage.transform.localEulerAngles = chIMG.transform.localEulerAngles;
            MainImage.transform.localScale = chIMG.transform.localScale.x * new Vector3(0.88123924f, 0.8476821f, 1f);

            Vector3 Posi = chIMG.transform.localPosition / 100f;
            MainImage.transform.localPosition = new Vector3(Posi.x * 0.88123924f, Posi.y * 0.8476821f, 1f);
            MainImage.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            MainImage.GetComponent<SpriteRenderer>().sortingOrder = -1;
        }
    }
}
