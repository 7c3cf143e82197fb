/*
 * A floating joystick that turns one pointer's drag into the player's Posi_Scaled. On press it
 * places the pad so that the finger matches the player's current offset. On drag it clamps the
 * stick to the pad radius, pulling the pad along when the finger goes past it. On release it hides
 * the images. touchCount counts active pointers so that a second finger is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _Game_Player_3_JoystickPad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerExitHandler
{
    _Game_Player_1_Data data;

    public GameObject Child_Joystick;
    private RectTransform Rect;
    private Image imgBackG;
    private Image imgStick;

    float jsRadi;

    public int touchCount = 0;

    private bool isMulti = false;

    private void Start()
    {
        data = _Game_Data._Instance.Player;
        Rect = Child_Joystick.GetComponent<RectTransform>();

        imgBackG = Child_Joystick.transform.Find("imgBackG").GetComponent<Image>();
        imgStick = Child_Joystick.transform.Find("imgStick").GetComponent<Image>();

        imgBackG.enabled = false;
        imgStick.enabled = false;

        // The pad radius in screen units is half the rect width times its world scale.
        jsRadi = Rect.transform.lossyScale.x * Rect.rect.width / 2f;
    }

    public void OnPointerDown(PointerEventData touch)
    {
        touchCount++;

        if (touchCount > 1)
        { 
            isMulti = true;
            return;
        }

        isMulti = false;

        if (_Game_Data._Instance.GameState == _Enum_GameState.PlayerDead)
        {
            return;
        }

        // Example: with an offset of (0.5,0) and a radius of 100, the pad centre sits 50 left of
        // the finger.
        Rect.position = touch.position - jsRadi * (Vector2)data.Posi_Scaled;
        imgBackG.enabled = true;
        imgStick.enabled = true;
    }
    public void OnDrag(PointerEventData touch)
    {
        if (touchCount > 1)
        {
            return;
        }
        else if (isMulti)
        {
            isMulti = false;
            Rect.position = (Vector3)touch.position - jsRadi * (Vector3)data.Posi_Scaled;
            return;
        }
        if (_Game_Data._Instance.GameState == _Enum_GameState.PlayerDead)
        {
            return;
        }

        if (Time.timeScale == 1f)
        {
            Vector3 Dest = (Vector3)touch.position - Rect.position;
            // Past the radius the pad follows the finger. With a radius of 100 and the finger 150
            // away, the pad shifts 50 toward it and the offset gets length 1.
            if (Dest.magnitude >= jsRadi)
            {
                Rect.position += (Dest - Dest.normalized * jsRadi);
                Dest = Dest.normalized * jsRadi;
            }

            Dest /= jsRadi;
            data.Posi_Scaled = Dest;
        }
        else
        {
            // When timeScale is not 1, the offset stays fixed and the pad is placed from the
            // stick's previous position.
            Rect.position = imgStick.rectTransform.position - (Vector3)data.Posi_Scaled * jsRadi;
        }

        imgStick.rectTransform.position = (Vector3)touch.position;
    }
    public void OnPointerUp(PointerEventData touch)
    {
        // Exits and releases both decrement, so the count is clamped at zero.
        touchCount--;
        if (touchCount < 0)
        {
            touchCount = 0;
        }

        if (_Game_Data._Instance.GameState == _Enum_GameState.PlayerDead)
        {
            return;
        }

        imgBackG.enabled = false;
        imgStick.enabled = false;
    }
    public void OnPointerExit(PointerEventData touch)
    {
        touchCount--;
        if (touchCount < 0)
        {
            touchCount = 0;
        }
    }
    private void OnDisable()
    {

    }
}
