/*
 * Holds one arrow's flight state. InitSetting parents the skin, turns the arrow toward a target
 * point and stores Speed and the Forward direction, which the movement component reads each
 * physics step. _IsStart activates the arrow and plays its sound. _IsOut deactivates it and lowers
 * the shared manager's remaining-arrow count.
 */
using UnityEngine;

public class _Game_Arrow_1_Data : MonoBehaviour
{
    [HideInInspector] public float Speed;

    public bool isOut = false;

    [HideInInspector] public _Game_Arrow_2_MainSprite MainSprite;

    public static _Game_Manager_2_Arrow Manager = null;

    public AudioSource audioSource;

    public Collider2D Col;
    public Transform TRF;
    public Rigidbody2D rigid2D;

    public Vector3 Forward = Vector3.zero;

    private void OnEnable()
    {
        if (_Data._Instance.Enable_Effect == false)
        {
            audioSource.volume = 0f;
        }
        else
        {
            audioSource.volume = 1f;
        }

        if (Manager == null)
        {
            Manager = _Game_Manager_2_Arrow._Instance;
        }
    }

    public void InitSetting(GameObject skin, float speed, Vector3 Target, float dAngle)
    {
        if (skin != null)
        {
            skin.transform.SetParent(transform);
            skin.name = "MainImage";
            skin.transform.localPosition = Vector3.zero;
            skin.transform.localScale = Vector3.one;

            MainSprite = skin.GetComponent<_Game_Arrow_2_MainSprite>();
        }

        Vector3 Dest = Target - TRF.position;

        // The angle is in degrees clockwise from +Y: atan of |x/y| times 57.29579 gives the offset
        // from vertical, and the branches below place it in the right quadrant. For example, Dest
        // (1,-1) gives 45, which becomes 135.
        float angle = Mathf.Atan(Mathf.Abs(Dest.x / Dest.y)) * 57.29579f;

        if (Dest.x >= 0f && Dest.y <= 0f)
        {
            angle = 180f - angle;
        }
        else if (Dest.x <= 0f && Dest.y <= 0f)
        {
            angle = 180f + angle;
        }
        else if (Dest.x <= 0f && Dest.y >= 0f)
        {
            angle = 360f - angle;
        }

        TRF.localEulerAngles = -Vector3.forward * (angle + dAngle);

        Speed = speed;

        // Forward is read after the rotation, so it points toward the target turned by dAngle.
        Forward = TRF.up;
    }

    public void _IsOut()
    {
        // Repeat calls return here, so the remaining count drops at most once per launch.
        if (isOut)
        {
            return;
        }
        isOut = true;

        gameObject.SetActive(false);
        if (Manager._Number_Arrow_Remain > 0)
        {
            Manager._Number_Arrow_Remain--;
        }
    }
    public void _IsStart()
    {
        isOut = false;

        gameObject.SetActive(true);
        audioSource.Play();
    }
}
