/*
 * Places the canvas image for an index through the base class, then resets its position, scale and
 * rotation and forces a 581 by 604 size.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Custom_3_Image_Canvas : _Image_Canvas
{
    public override void _SetImage(int index)         // 번호에 대한 이미지 지정
    {
        base._SetImage(index)                         ;

        image.transform.localPosition = Vector3.zero  ;
        image.transform.localScale    = Vector3.one   ;
        image.transform.localRotation = Quaternion.identity
                                                      ;
        image.rectTransform.sizeDelta = new Vector2(581, 604)
                                                      ;
    }
}
