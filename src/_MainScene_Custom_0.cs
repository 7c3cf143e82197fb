/*
 * Runs a custom-picture menu that scales its "_Prefab_Base" child in and out over 0.2 seconds with
 * touch input disabled. While open, it lets the player pick an image through Unimgpicker, move and
 * rotate it inside a mask, and save it to a selected slot. Each slot keeps a PNG file in
 * persistentDataPath and position, rotation and scale floats in PlayerPrefs under per-slot keys.
 * _Setting builds those keys and arrays on its first run and loads the slot previews. Every
 * LateUpdate the picture is clamped and enlarged so it keeps covering the mask. Slot 0 stays
 * locked behind a cover until a PlayerPrefs key named after the first player skin exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Kakera;

public class _MainScene_Custom_0 : MonoBehaviour
{
    /// <summary>
    /// When this is true as the object is disabled, OnDisable clears it and re-activates the skin
    /// menu object.
    /// </summary>
    [HideInInspector] public bool _isSkinOpened = false;

    public _Button    Button_GoBack                   ;
    public _Button    Button_Image_Save               ;
    public _Button    Button_Image_Rotate_Clockwise   ;
    public _Button    Button_Image_Rotate_Clockwise_Anti;
    public _Button    Button_Image_Load               ;
    public Image      Cover_Slot0                     ;
    public _Button[]  _Slots                          ;
    /// <summary>
    /// An empty _SlotsCheck tells _Setting that initialisation has not run yet. It is then filled
    /// with each slot's first-child Image, which serves as that slot's check mark.
    /// </summary>
    public Image[]    _SlotsCheck                     ;

    /// <summary>
    /// Saved transform per slot, indexed like _Slots. These arrays are loaded from PlayerPrefs in
    /// _Setting and overwritten for the selected slot in Coroutine_ImageSave.
    /// </summary>
    private float[] SavedImage_xPosi                  ;
    private float[] SavedImage_yPosi                  ;
    private float[] SavedImage_zRota                  ;
    private float[] SavedImage_Scale                  ;

    public Image    Image_Picture                     ;
    public Mask     Mask_Picture                      ;
    public GameObject   Prefab_Loading                ;
    public GameObject   Background_Loading            ;

    /// <summary>
    /// Starts at 1, so slot 1 shows the check mark on the first _Setting run. It changes only when
    /// the player touches a slot in Update.
    /// </summary>
    private int     index_SelectedSlot = 1            ;
    /// <summary>
    /// Per-slot PlayerPrefs key names, built in _Setting; for example, slot 2 reads and writes
    /// "Key_xPosi2".
    /// </summary>
    private string[] Key_xPosi                        ;
    private string[] Key_yPosi                        ;
    private string[] Key_zRota                        ;
    private string[] Key_Scale                        ;

    /// <summary>
    /// True while the open or exit animation runs, so MenuExit ignores taps that arrive
    /// mid-animation.
    /// </summary>
    private bool    checkCor = false                  ;
    /// <summary>
    /// Scale of the base at the closed (Scale_0) and open (Scale_1) ends of the animations.
    /// </summary>
    private float   Scale_0 = 0.01f                   ;
    private float   Scale_1 = 0.9f                    ;

    [SerializeField]
    private Unimgpicker Asset_ImagePicker = null      ;

    /// <summary>
    /// Subscribes the picker's result handlers once for the lifetime of the component.
    /// </summary>
    private void Awake()
    {
        Asset_Awake()                                 ;
    }

    private void OnEnable()
    {
        // A clear colour marks "no picture loaded"; Coroutine_ImageSave relies on it to delete the
        // slot's file instead of writing one.
        Image_Picture.color = Color.clear             ;

        Prefab_Loading.SetActive(false)               ;
        Background_Loading.SetActive(false)           ;

        _Setting()                                    ;
    
        // The coroutine is stopped by name before it is restarted, so re-enabling never runs two
        // open animations at once; stopping by string works because it is also started by string.
        StopCoroutine("Coroutine_MenuOpen")           ;
        StartCoroutine("Coroutine_MenuOpen")          ;
    }
    private IEnumerator Coroutine_MenuOpen()
    {
        checkCor = true                               ;
        // Touches stay disabled until the animation finishes and Event_Touch_Enable runs at its
        // end.
        _Main_Manager_1_Event._Instance._Event_Touch_Disable()
                                                      ;

        float timer = 0.2f                            ;
        GameObject Base = transform.Find("_Prefab_Base").gameObject
                                                      ;
        Base.transform.localScale = Vector3.one * Scale_0
                                                      ;

        // Growth rate per second, e.g. (0.9 - 0.01) / 0.2 = 4.45; each frame adds rate ×
        // deltaTime, and because the last frame can overshoot, the scale is snapped to Scale_1
        // afterwards.
        float Value = (Scale_1 - Scale_0) / timer     ;
        while (timer > 0) {
            timer -= Time.deltaTime                   ;

            yield return null                         ;
            Base.transform.localScale
                += Vector3.one * Value * Time.deltaTime
                                                      ;
        }
        Base.transform.localScale = Vector3.one * Scale_1
                                                      ;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable()
                                                      ;
        checkCor = false                              ;
    }

    /// <summary>
    /// StopAllCoroutines also ends any running save, load or picker coroutine on this component
    /// before the exit animation starts.
    /// </summary>
    public void MenuExit()
    {
        if (checkCor) return                          ;

        StopAllCoroutines()                           ;
        StartCoroutine("Coroutine_MenuExit")          ;
    }
    private IEnumerator Coroutine_MenuExit()
    {
        checkCor = true                               ;
        _Main_Manager_1_Event._Instance._Event_Touch_Disable()
                                                      ;

        float timer = 0.2f                            ;
        GameObject Base = transform.Find("_Prefab_Base").gameObject
                                                      ;
        // Mirrors the open animation: it shrinks at the same rate and snaps to Scale_0, and only
        // then hides the menu, which triggers OnDisable.
        Base.transform.localScale = Vector3.one * Scale_1
                                                      ;

        float Value = (Scale_1 - Scale_0) / timer     ;
        while (timer > 0) {
            timer -= Time.deltaTime                   ;

            yield return null                         ;
            Base.transform.localScale
                -= Vector3.one * Value * Time.deltaTime
                                                      ;
        }
        Base.transform.localScale = Vector3.one * Scale_0
                                                      ;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable()
                                                      ;
        gameObject.SetActive(false)                   ;
        checkCor = false                              ;
    }
    private void OnDisable()
    {
        // By now the arrays already exist, so this call only refreshes the slot 0 cover.
        _Setting()                                    ;

        if (_isSkinOpened) {
            _isSkinOpened = false;
            _Main_Manager_4_Object._Instance._MainScene_Menu_Skin.SetActive(true)
                                                          ;
        }
    }

    //--------- Background -----------------------------//
    public void _Setting()
    {
        // The full build runs only while _SlotsCheck is empty; later calls take the else branch
        // and refresh just the slot 0 cover, so previews change afterwards only through
        // Coroutine_ImageSave.
        if (_SlotsCheck.Length == 0) {
            Key_xPosi                                = new string[_Slots.Length];
            Key_yPosi                                = new string[_Slots.Length];
            Key_zRota                                = new string[_Slots.Length];
            Key_Scale                                = new string[_Slots.Length];
            _SlotsCheck                              = new Image[_Slots.Length];
            SavedImage_xPosi                         = new float[_Slots.Length];
            SavedImage_yPosi                         = new float[_Slots.Length];
            SavedImage_zRota                         = new float[_Slots.Length];
            SavedImage_Scale                         = new float[_Slots.Length];

            for (int i = 0; i < _Slots.Length; i++) {
                Key_xPosi[i] = "Key_xPosi" + i.ToString() ;
                Key_yPosi[i] = "Key_yPosi" + i.ToString() ;
                Key_zRota[i] = "Key_zRota" + i.ToString() ;
                Key_Scale[i] = "Key_Scale" + i.ToString() ;
                
                _SlotsCheck[i] = _Slots[i].transform.GetChild(0).GetComponent<Image>()
                                                      ;
                if (i == index_SelectedSlot)
                    _SlotsCheck[i].enabled = true     ;
                else
                    _SlotsCheck[i].enabled = false    ;

                // Slots with nothing saved default to position (0,0), rotation 0 and scale 1.
                SavedImage_xPosi[i] = PlayerPrefs.GetFloat(Key_xPosi[i], 0)
                                                      ;
                SavedImage_yPosi[i] = PlayerPrefs.GetFloat(Key_yPosi[i], 0)
                                                      ;
                SavedImage_zRota[i] = PlayerPrefs.GetFloat(Key_zRota[i], 0)
                                                      ;
                SavedImage_Scale[i] = PlayerPrefs.GetFloat(Key_Scale[i], 1f)
                                                      ;

                // The preview image is the first child of the slot's third child; it starts clear,
                // so slots without a readable file show nothing.
                Image Image_save = _Slots[i].transform.GetChild(2).transform.GetChild(0).GetComponent<Image>()
                                                      ;
                Image_save.color = Color.clear        ;

                if (i == 0)
                {
                    // A locked slot 0 gets its cover and skips loading its file; once the key
                    // exists, the cover is hidden and loading continues.
                    if (!PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[0].Name)) {
                        Cover_Slot0.enabled = true    ;
                        continue                      ;
                    }
                    else
                        Cover_Slot0.enabled = false   ;
                }

                // No extension is used; for example, slot 3 reads persistentDataPath +
                // "/Texture_CustomPicture3", which Coroutine_ImageSave writes as PNG bytes.
                string path = Application.persistentDataPath + "/Texture_CustomPicture" + i.ToString()
                                                      ;
                if (!System.IO.File.Exists(path))
                    continue                          ;

                byte[] textureBytes = System.IO.File.ReadAllBytes(path)
                                                      ;
                // This 1×1 texture is only a holder; LoadImage resizes it to the decoded image,
                // and if decoding fails, the slot stays clear.
                Texture2D texture = new Texture2D(1, 1)
                                                      ;
                if (!texture.LoadImage(textureBytes))
                    continue                          ;
                SetSlotImage(Image_save, texture, i)  ;
            }
        }
        else {
            if (!PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[0].Name))
                Cover_Slot0.enabled = true            ;
            else
                Cover_Slot0.enabled = false           ;
        }
    }
    private void SetSlotImage(Image slotImage, Texture2D imageTexture, int index)
    {
        // The sprite is built with a centre pivot and 100 pixels per unit. SetNativeSize then
        // sizes the rect to the texture's pixels, and the slot's saved position, rotation and
        // scale are applied afterwards.
        if (slotImage.sprite != null)
            slotImage.sprite = null                   ;

        slotImage.sprite = Sprite.Create(imageTexture, new Rect(0, 0, imageTexture.width, imageTexture.height), new Vector2(0.5f, 0.5f), 100.0f)
                                                      ;
        slotImage.SetNativeSize()                     ;
        slotImage.color = Color.white                ;

        slotImage.rectTransform.localPosition
            = new Vector2(SavedImage_xPosi[index], SavedImage_yPosi[index])
                                                      ;
        slotImage.rectTransform.localRotation
            = Quaternion.Euler(new Vector3(0, 0, SavedImage_zRota[index]))
                                                      ;
        // Vector2.one × s converts to (s, s, 0), and adding Vector3.forward keeps z scale at 1,
        // e.g. s = 0.8 gives (0.8, 0.8, 1).
        slotImage.rectTransform.localScale
            = (Vector3)Vector2.one * SavedImage_Scale[index] + Vector3.forward
                                                      ;
    }

    /// <summary>
    /// Polls every button each frame; the clockwise button passes -90 because a positive z angle
    /// turns counter-clockwise in Unity.
    /// </summary>
    private void Update()
    {
        // Go Back
        if (Button_GoBack._CheckTouch()) {
            MenuExit()                                ;
        }

        // Button_Image_Save
        if (Button_Image_Save._CheckTouch()) {
            ImageSave()                               ;
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Photo", "photo save")
                                                      ;
        }

        // Button_Image_Rotate_Clockwise
        if (Button_Image_Rotate_Clockwise._CheckTouch()) {
            ImageRotate(-90)                          ;
        }

        // Button_Image_Rotate_Clockwise_Anti
        if (Button_Image_Rotate_Clockwise_Anti._CheckTouch()) {
            ImageRotate(90)                           ;
        }

        // Button_Image_Load
        if (Button_Image_Load._CheckTouch()) {
            // Restarting by name keeps only one load flow running when the button is tapped
            // repeatedly.
            StopCoroutine("Coroutine_ImageLoad")      ;
            StartCoroutine("Coroutine_ImageLoad")     ;
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Photo", "photo load")
                                                      ;
        }


        // Assumes _SlotsCheck and _Slots have the same length, which _Setting guarantees when it
        // builds them.
        for (int i = 0; i < _SlotsCheck.Length; i++) {
            // Slot Check
            if (_Slots[i]._CheckTouch()) {
                // Touching locked slot 0 opens the challenge-skin popup and leaves the current
                // selection unchanged.
                if (i == 0 && !PlayerPrefs.HasKey(_Manager_1_Skin._Instance.Skin_Player[0].Name)) {
                    _Main_Manager_3_Popup._Instance
                       ._OpenPopup_4_ChallengeSkin(0)                 ;
                    continue                          ;
                }

                index_SelectedSlot = i                ; // Index  
                // Touching an unlocked slot moves the single check mark to it.
                for (int j = 0; j < _SlotsCheck.Length; j++) { // 슬롯의 체크를 모두 비활성화 표시
                    _SlotsCheck[j].enabled = false    ;
                }
                _SlotsCheck[i].enabled = true         ; // 선택된 슬롯만 활성화
            }
        }
    }

    //--------- Custom Native -----------------------------//
    private void ImageSave()
    {
        if (index_SelectedSlot == -1)
            return                                    ;

        StopCoroutine("Coroutine_ImageSave")          ;
        StartCoroutine("Coroutine_ImageSave")         ;
    }
    private IEnumerator Coroutine_ImageSave()
    {
        // Child 1 of the loading prefab is the save indicator, and child 0 (used by
        // Coroutine_ImageLoad) is the load indicator. The one-frame yield lets the overlay appear
        // before the blocking PNG encode and file write.
        Prefab_Loading.SetActive(true)                ;
        Prefab_Loading.transform.GetChild(0).gameObject.SetActive(false)
                                                      ;
        Prefab_Loading.transform.GetChild(1).gameObject.SetActive(true)
                                                      ;
        Background_Loading.SetActive(true)            ;

        yield return null                             ;

        // Setting Position To PlayerPrefs
        SavedImage_xPosi[index_SelectedSlot]
                = Image_Picture.rectTransform.localPosition.x
                                                      ;
        PlayerPrefs.SetFloat(Key_xPosi[index_SelectedSlot], 
                SavedImage_xPosi[index_SelectedSlot]) ;
        SavedImage_yPosi[index_SelectedSlot]
                = Image_Picture.rectTransform.localPosition.y
                                                      ;
        PlayerPrefs.SetFloat(Key_yPosi[index_SelectedSlot], 
                SavedImage_yPosi[index_SelectedSlot]) ;

        // Setting Rotation To PlayerPrefs
        SavedImage_zRota[index_SelectedSlot]
                = Image_Picture.rectTransform.localEulerAngles.z
                                                      ;
        // localEulerAngles reports 0–360, so a picture turned once clockwise (-90) is stored as
        // 270.
        PlayerPrefs.SetFloat(Key_zRota[index_SelectedSlot], 
                SavedImage_zRota[index_SelectedSlot]) ;
        // Setting Scale To PlayerPrefs
        SavedImage_Scale[index_SelectedSlot]
                = Image_Picture.rectTransform.localScale.x
                                                      ;
        // Only the x scale is stored, because the picture is scaled uniformly and SetSlotImage
        // rebuilds both axes from this one value.
        PlayerPrefs.SetFloat(Key_Scale[index_SelectedSlot], 
                SavedImage_Scale[index_SelectedSlot]) ;

        // Setting Image To Image
        Image Image_save = _Slots[index_SelectedSlot].transform.GetChild(2).transform.GetChild(0).GetComponent<Image>()
                                                      ;
        // The preview is rebuilt from the current picture first; the clear branch below hides it
        // again when no picture was loaded.
        SetSlotImage(Image_save, Image_Picture.sprite.texture, index_SelectedSlot)
                                                      ;

        string path = Application.persistentDataPath + "/Texture_CustomPicture" + index_SelectedSlot.ToString()
                                                      ;
        // A picture that is still clear means nothing was loaded since the menu opened, so the
        // slot's file is removed instead of written; otherwise the texture is written as PNG under
        // the slot's path.
        if (Image_Picture.color != Color.clear) {
            byte[] Texture_PNG = Image_Picture.sprite.texture.EncodeToPNG()
                                                      ;
            System.IO.File.WriteAllBytes(path, Texture_PNG)
                                                      ; // 저장
        }
        else
        {
            Image_save.color = Color.clear            ;

            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path)           ;
        }

        Prefab_Loading.SetActive(false)               ;
        Background_Loading.SetActive(false)           ;
        // Frees textures that no longer have any references, such as sprites replaced during the
        // preview rebuilds.
        Resources.UnloadUnusedAssets()                ;

        int index_Skin = _Data._Instance.SkinIndex_Player
                                                      ;
        // The background manager re-applies the player skin only when the current skin index is 0
        // or 1.
        if (index_Skin == 0 || index_Skin == 1)
            _Main_Manager_2_Background._Instance.SetSkin_Player()
                                                      ;
    }

    /// <summary>
    /// Moves the pivot to the point of the picture at its parent's origin, applies the turn, then
    /// puts the pivot back at the centre. For example, local position (100, 0) with width 400 gives
    /// pivot x = -100 / 400 + 0.5 = 0.25.
    /// </summary>
    private void ImageRotate(float angle)
    {
        // pivot setting
        Vector2 setVector2 = -Image_Picture.rectTransform.localPosition
                                                      ;
        Image_Picture.rectTransform.pivot
            = new Vector2(setVector2.x , setVector2.y) / new Vector2(Image_Picture.rectTransform.rect.width, Image_Picture.rectTransform.rect.height) + Vector2.one * 0.5f
                                                      ;
        Image_Picture.rectTransform.localRotation
            = Quaternion.Euler(Image_Picture.rectTransform.localEulerAngles + Vector3.forward * angle)
                                                      ;
        Image_Picture.rectTransform.pivot = Vector2.one * 0.5f
                                                      ;
    }

    //--------- Custom Native -----------------------------//
    private void LateUpdate()
    {
        // Clamping runs before enlarging, after Update and after any drags this frame.
        Picture_SetPositon()                          ;
        Picture_Resize()                              ;
    }
    /// <summary>
    /// Keeps the mask covered. Delta is the world offset between the picture and mask centres, and
    /// overHalf is how far the picture can slide on each axis before a mask edge shows. For
    /// example, a 500-wide picture over a 360-wide mask gives overHalf.x = 70, so delta.x = 90
    /// pushes it back by 20. An axis is clamped only when the picture is at least as large as the
    /// mask on it.
    /// </summary>
    private void Picture_SetPositon()
    {
        Vector2 delta 
                = Image_Picture.transform.position
                - Mask_Picture.rectTransform.position
                                                      ;
        Vector2 maskSize
                = Mask_Picture.rectTransform.lossyScale.x * new Vector2(360, 340)
                                                      ;

        // A quarter turn swaps the width and height used for the extent check.
        float rotation = Mathf.Round(Mathf.Abs(Image_Picture.transform.localEulerAngles.z))
                                                      ;
        Vector2 Image_Size 
                = Image_Picture.transform.lossyScale.x 
                * Image_Picture.rectTransform.rect.size
                                                      ;
        // At a quarter turn the width and height swap. The angle read back is rounded to whole
        // degrees, as the ±90 rotate buttons turn it.
        if (rotation == 90 || rotation == 270) {
            Image_Size = Image_Picture.transform.lossyScale.x
                       * new Vector2(Image_Picture.rectTransform.rect.height, Image_Picture.rectTransform.rect.width)
                                                      ;
        }

        Vector2 overHalf = ((Image_Size - maskSize) / 2)
                                                      ;
        if (overHalf.x >= 0) {
            if (delta.x > overHalf.x) {
                Image_Picture.transform.position -= new Vector3(delta.x - overHalf.x, 0 , 0)
                                                      ;
            }
            else if (delta.x < -overHalf.x) {
                Image_Picture.transform.position -= new Vector3(delta.x + overHalf.x, 0 , 0)
                                                      ;
            }
        }


        if (overHalf.y >= 0) {
            if (delta.y > overHalf.y) {
                Image_Picture.transform.position -= new Vector3(0, delta.y - overHalf.y, 0)
                                                      ;
            }
            else if (delta.y < -overHalf.y) {
                Image_Picture.transform.position -= new Vector3(0, delta.y + overHalf.y, 0)
                                                      ;
            }
        }
    }
    /// <summary>
    /// Enlarges the picture until it is at least the mask's 360×340 size scaled to world space. For
    /// example, a 300-wide picture over a 360 mask is multiplied by 1.2; the height is multiplied
    /// too, so the y check sees the new value. Equal sizes multiply by exactly 1.
    /// </summary>
    private void Picture_Resize()
    {
        float maskSize_x
                = Mask_Picture.rectTransform.lossyScale.x * 360
                                                      ;
        float Image_Size_x 
                = Image_Picture.transform.lossyScale.x 
                * Image_Picture.rectTransform.rect.width
                                                      ;
        float maskSize_y
                = Mask_Picture.rectTransform.lossyScale.y * 340
                                                      ;
        float Image_Size_y
                = Image_Picture.transform.lossyScale.y
                * Image_Picture.rectTransform.rect.height
                                                      ;
        // x resize
        if (Image_Size_x <= maskSize_x) {
            float resize = maskSize_x / Image_Size_x  ;
            Image_Picture.transform.localScale *= resize
                                                      ;
            Image_Size_y *= resize                    ;
        }
        // y resize
        if (Image_Size_y <= maskSize_y) {
            float resize = maskSize_y / Image_Size_y  ;
            
            Image_Picture.transform.localScale *= resize
                                                      ;
        }
    }

    //--------- Browse Image -----------------------------//
    private IEnumerator Coroutine_ImageLoad()
    {
        // Shows the load indicator and pauses sound, then waits one frame so the overlay draws
        // before the native picker opens. The overlay is hidden again by ImageLoad on success or
        // by the Failed handler.
        Prefab_Loading.SetActive(true)                ;
        Prefab_Loading.transform.GetChild(0).gameObject.SetActive(true)
                                                      ;
        Prefab_Loading.transform.GetChild(1).gameObject.SetActive(false)
                                                      ;
        Background_Loading.SetActive(true)            ;

        // Off Audio
        _Manager_2_Sound._Instance.PauseSound()
                                                      ;
        yield return null                             ;

        Asset_PressButton_Load()                      ;
    }
    /// <summary>
    /// Shrinks a newly loaded picture until it fits inside the mask's rect size, the opposite of
    /// Picture_Resize. For example, a 2000×1000 picture over a 360×340 mask scales by 0.18 to
    /// 360×180; the y step then does nothing because 180 is not above 340.
    /// </summary>
    private void ImageLoad()
    {
        Prefab_Loading.SetActive(false)               ;
        Background_Loading.SetActive(false)           ;

        _Manager_2_Sound._Instance.PauseSound()
                                                      ;

        float maskSize_x = Mask_Picture.rectTransform.lossyScale.x * Mask_Picture.rectTransform.rect.width
                                                      ;
        float Image_Size_x = Image_Picture.transform.lossyScale.x * Image_Picture.rectTransform.rect.width
                                                      ;
        float maskSize_y = Mask_Picture.rectTransform.lossyScale.y * Mask_Picture.rectTransform.rect.height
                                                      ;
        float Image_Size_y = Image_Picture.transform.lossyScale.y * Image_Picture.rectTransform.rect.height
                                                      ;
        if (Image_Size_x > maskSize_x) {
            float resize = maskSize_x / Image_Size_x  ;

            Image_Picture.transform.localScale *= resize
                                                      ;
            Image_Size_y *= resize                    ;
        }
        if (Image_Size_y > maskSize_y) {
            float resize = maskSize_y / Image_Size_y  ;
            
            Image_Picture.transform.localScale *= resize
                                                      ;
        }
    }

    //-----  외부 재활용 함수  -----//
    public void _SetTransform(int index, Transform tr)
    {
        // Copies a slot's local transform onto another transform; the index must fall within
        // _Slots.
        tr.localPosition = _Slots[index].transform.localPosition
                                                      ;
        tr.localRotation = _Slots[index].transform.localRotation
                                                      ;
        tr.localScale    = _Slots[index].transform.localScale
                                                      ;
    }

    
    //--------- Unity Asset -------------------------//
    public void Asset_Awake()
    {
        // The picker reports the chosen file path here, which starts the texture load. Failure
        // only hides the overlay, leaving the current picture unchanged.
        Asset_ImagePicker.Completed += (string path) =>
        {
            StartCoroutine(Asset_LoadImage(path))     ;
        };

        Asset_ImagePicker.Failed += (string message) =>
        {
            Prefab_Loading.SetActive(false)           ;
            Background_Loading.SetActive(false)       ;

            // 이미지 로드 실패
        };
    }
    public void Asset_PressButton_Load()
    {
        // The result arrives asynchronously through the Completed or Failed handlers subscribed in
        // Asset_Awake.
        Asset_ImagePicker.Show("Select Image","unimgpicker",1024)
                                                      ;
    }
    private IEnumerator Asset_LoadImage(string path)
    {
        string url = "file://" + path                 ;
        WWW www = new WWW(url)                        ;
        yield return www                              ;

        Texture2D texture = www.texture               ;
        if (texture == null)
            yield break                               ;
        // The new sprite replaces the old one at native size, and the white colour marks the
        // picture as loaded for saving. Rotation resets to none, while position and scale are kept
        // for ImageLoad to shrink from.
        Image_Picture.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f, 100.0f)
                                                      ;
        Image_Picture.SetNativeSize()                 ;
        Image_Picture.color = Color.white             ;
        Image_Picture.rectTransform.localRotation
                = Quaternion.identity                 ;

        ImageLoad()                                   ;
    }
}
