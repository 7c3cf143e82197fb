using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Custom_2_Tutorial : MonoBehaviour
{
    public GameObject   Tutorial                      ;
    public _Button        Tutorial_CheckTouch         ;

    public Image        image_Button_Exit             ;

    public Transform    MaskedPicture                 ;
    public _Button        Button_Re                   ;

    /// <summary>
    /// The tutorial shows only until it has been dismissed once, as recorded by the PlayerPrefs
    /// key.
    /// </summary>
    void Awake()                                      // 처음 시작 시
    {
        // 튜토리얼을 처음 진행한다면
        if (!PlayerPrefs.HasKey("Check_CustomTutorial")) {
            _0_Enable_Tutorial()                      ; // 활성화
        }
        else { // 이미 진행한 적이 있다면
            _1_Disable_Tutorial()                     ; // 비활성화
        }
    }

    private void Update()                             // 갱신
    {
        // Re Tutorial
        if (Button_Re._CheckTouch()) {
            _0_Enable_Tutorial()                      ;

            // Returns so the same frame's touch cannot also dismiss the tutorial that was just
            // reopened.
            return                                    ;
        }

        if (Tutorial_CheckTouch._CheckTouch()) {
            PlayerPrefs.SetString("Check_CustomTutorial", "Check_CustomTutorial")
                                                      ;
            _1_Disable_Tutorial()                     ;
        }
    }

    //-------------- Promising -------------------//
    private void _0_Enable_Tutorial()                 // 튜토리얼 활성화
    {
        // 버튼 어둡게
        image_Button_Exit.color = new Color(45f/255, 57f/255, 57f/255, 1f)
                                                      ;

        // 버튼들을 마스킹 아래로
        int index = image_Button_Exit.transform.GetSiblingIndex()
                                                      ;
        // The picture is moved to the exit button's sibling index so it sits under the tutorial's
        // masking.
        MaskedPicture.SetSiblingIndex(index)          ;

        // 튜토리얼 UI 보이게
        Tutorial.SetActive(true)                      ;

        // Re버튼 비활성화
        Button_Re.gameObject.SetActive(false)         ;

        // 클릭 기능 활성화
        Tutorial_CheckTouch.gameObject.SetActive(true)
                                                      ;
    }
    private void _1_Disable_Tutorial()                // 튜토리얼 비활성화
    {
        // 버튼 밝게
        image_Button_Exit.color = Color.white         ;

        // 버튼들을 마스킹 위로
        MaskedPicture.SetSiblingIndex(0)              ;

        // 튜토리얼 UI 숨기기
        Tutorial.SetActive(false)                     ;

        // Re버튼 재활성화
        Button_Re.gameObject.SetActive(true)          ;

        // 클릭 기능 비활성화
        Tutorial_CheckTouch.gameObject.SetActive(false)
                                                      ;
    }
}
