/*
 * On start, if the canvas is narrower than 1080 units, enlarges the orthographic camera size by
 * the ratio between the two widths. It applies the same ratio to the scale of the singleton's
 * Posi_Background, and to the scale and y position of the parent of Posi_SelectCharactor.
 */
using UnityEngine;

public class _Main_Camera : MonoBehaviour
{
    public RectTransform Hierarchy_Canvas;

    private void Start()
    {
        const float Min_Width = 1080f;


        if (Hierarchy_Canvas.rect.width >= Min_Width) return;

        // E.g. a 720-wide canvas gives percent 1.5, so the camera size and both scales grow by
        // half.
        float percent = Min_Width / Hierarchy_Canvas.rect.width;

        GetComponent<Camera>().orthographicSize *= percent;
        {
            _Main_Manager_2_Background Sc = _Main_Manager_2_Background._Instance;

            Sc.Posi_Background.transform.localScale =Vector3.one * percent;

            GameObject Hierarchy_Middle = Sc.Posi_SelectCharactor.transform.parent.gameObject;

            Hierarchy_Middle.transform.localScale = Vector3.one * percent;
            Vector3 posi = Hierarchy_Middle.transform.position;
            Hierarchy_Middle.transform.position = new Vector3(posi.x, posi.y * percent, posi.z);
        }
    }
}
