using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _MainScene_Custom_1_PictureButton 
                : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private Image         image         = null        ;

    private Vector2 touchPrev = Vector2.zero            ;
    private float   DistancePrev        = 0           ;
    private bool    isPress             = false       ;

    private void Start()                              // 시작 시
    {
        image           = GetComponent<Image>()       ;
    }

    private void Update()                             // 갱신
    {
        // 눌리지 않는 경우
        if (!isPress)
            return                                    ; // Exception

        // The pinch distance resets whenever fewer or more than two fingers are down, so the next
        // pinch does not jump.
        if (Input.touchCount != 2) { // 손가락 2개가 아니면
            // 초기화
            DistancePrev = 0                          ;
            return                                    ;
        }

        // if( 배경 off )
        if (image.color == Color.clear)
            return                                    ; // Exception

        // 두 손가락 간 거리
        float distanceNext
                = (Input.touches[0].position - Input.touches[1].position)
                .magnitude                            ;

        // 처음 터치의 경우
        if (DistancePrev == 0)
            DistancePrev = distanceNext               ;

        if (distanceNext > DistancePrev)
            ZoomOut(distanceNext - DistancePrev)      ; // 확대 판별
        else if (distanceNext < DistancePrev)
            ZoomIn (DistancePrev - distanceNext)      ; // 축소 판별

        DistancePrev = distanceNext                   ;
    }

    private void ZoomOut(float dis)                   // 확대
    {
        // 150 pixels of finger spread adds 1 to the scale, and z is left unchanged.
        transform.localScale += new Vector3(dis / 150, dis / 150, 0)
                                                      ;
    }
    private void ZoomIn(float dis)                    // 축소
    {
        float resize = transform.localScale.x - dis / 150
                                                      ;
        // The scale is clamped at 0.01 so the picture never reaches zero or flips. Z is forced to
        // 1.
        if (resize <= 0.01f)
            resize = 0.01f                            ;
        transform.localScale = new Vector3(resize, resize, 1)
                                                      ;
    }

    public void OnPointerDown(PointerEventData touch) // 터치 시작
    {
        // if( 배경 off )
        if (image.color == Color.clear)
            return                                    ; // Exception

        touchPrev = touch.position                    ;
        isPress = true                                ;
    }
    public void OnPointerUp(PointerEventData touch)   // 터치 종료
    {
        // if( 배경 off )
        if (image.color == Color.clear)
            return                                    ; // Exception

        touchPrev = Vector2.zero                      ;
        isPress = false                               ;
    }
    public void OnDrag(PointerEventData touch)        // 이동
    {
        // if( 배경 off )
        if (image.color == Color.clear)
            return                                    ; // Exception

        // Dragging moves the picture only with one finger, so a pinch does not also move it, and
        // not on the first drag after a finger lifts, which has no previous point.
        if (Input.touchCount < 2 && touchPrev != Vector2.zero) { // 손가락이 1개일때만 drag 허용
            transform.position += (Vector3)(touch.position - touchPrev)
                                                      ;
        }
        // The previous touch is updated even during a pinch, so dragging resumes without a jump.
        touchPrev = touch.position                    ;
    }

    //--------------- Promising ----------------//
    private void OnEnable()                           // 활성화 시
    {
        GetComponent<_MainScene_Custom_3_Image_Canvas>()._SetImage(_Data._Instance.SkinIndex_Stage)
                                                      ; // 해당 이미지 교체
    }
}
