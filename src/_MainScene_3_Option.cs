/*
 * Runs the options menu. Effect and BGM toggles show a "Check" icon when the sound is off. The
 * menu also has a review link, a purchase-restore button, and a language carousel over
 * Language_Images that wraps at both ends and applies the matching SystemLanguage. On enable, the
 * _Prefab_Base child scales up over 0.2 s; MenuExit scales it down and deactivates the object.
 * Touch is disabled during both animations, and checkCor blocks exit while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using AlveZo;

public class _MainScene_3_Option : MonoBehaviour
{
    #region MemberVariable

    #region SerializeField

    [SerializeField] public _Button Button_Effect;
    [SerializeField] public _Button Button_BGM;
    [SerializeField] public _Button Button_Review;
    [SerializeField] public Image[] Language_Images;
    [SerializeField] public _Button Language_Prev;
    [SerializeField] public _Button Language_Next;

    [SerializeField] public _Button Button_GoBack;

	[SerializeField] public _Button Button_Restore;
	#endregion

	/// <summary>
	/// Starts at -1 so the first Language() call always differs from the target and applies the
	/// image and language.
	/// </summary>
	private int Language_index = -1;
    /// <summary>
    /// Carousel indexes are 0 Korean, 1 English, 2 Japanese, 3 ChineseSimplified, 4 French. The
    /// default of 1 remains for any other user language.
    /// </summary>
    private int Language_index_Changed = 1;

    /// <summary>
    /// Start and end scales for the open and close animations.
    /// </summary>
    private float Scale_0 = 0.01f;
    private float Scale_1 = 0.9f;
    /// <summary>
    /// True while either animation coroutine runs; MenuExit returns immediately while it is set.
    /// </summary>
    private bool checkCor = false;
    #endregion

    #region SystemMethod
    private void Start()
    {
        // A shown Check icon means the effect sound is disabled; BGM follows the same rule below.
        if (_Data._Instance.Enable_Effect)
        {
            Button_Effect.transform.Find("Check").GetComponent<Image>().enabled = false;
        }
        else
        {
            Button_Effect.transform.Find("Check").GetComponent<Image>().enabled = true;
        }

        if (_Data._Instance.Enable_BGM)
        {
            Button_BGM.transform.Find("Check").GetComponent<Image>().enabled = false;
        }
        else
        {
            Button_BGM.transform.Find("Check").GetComponent<Image>().enabled = true;
        }

        switch (_Data._Instance.UserLanguage)
        {
            case SystemLanguage.Korean:
                {
                    Language_index_Changed = 0;
                    break;
                }
            case SystemLanguage.English:
                {
                    Language_index_Changed = 1;
                    break;
                }
			case SystemLanguage.Japanese:
				{
					Language_index_Changed = 2;
					break;
				}
			case SystemLanguage.ChineseSimplified:
				{
					Language_index_Changed = 3;
					break;
				}
			case SystemLanguage.French:
				{
					Language_index_Changed = 4;
					break;
				}
		}

        Language();
        // Language() has just applied the carousel index. This call restores the stored user
        // language, so a language outside the five shows the English image but keeps its own
        // setting.
        _Data._Instance._SetLanguage(_Data._Instance.UserLanguage);
    }

    private void Update()
    {
        Sound();

        if(Button_Review._CheckTouch())
        {
            // Returning here skips Language() and the back button for this frame.
            if(_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
            {
                return;
            }
            Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.zentelio.dodgearrows");
            _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Setting Rate", "rate tap");
        }
        if(Button_Restore._CheckTouch())
        {
			if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
			{
				return;
			}
			// Restore is only attempted while "Restored" is absent; otherwise the failure popup
			// opens directly.
			if (PlayerPrefs.HasKey("Restored") == false)
			{
				bool Result = _Manager_4_IAP._Instance._RestorePurchase();

				if (Result)
				{
					_Main_Manager_3_Popup._Instance._OpenPopup_6_3_Success_Restore();
					_Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Store Restore", "restore noads");
				}
				else
				{
					_Main_Manager_3_Popup._Instance._OpenPopup_6_2_Fail_Restore();
				}
			}
			else
			{
				_Main_Manager_3_Popup._Instance._OpenPopup_6_2_Fail_Restore();
			}
		}

        // Polled every frame; Language() itself returns early unless the index changed.
        Language();

        #region Check_Touch
        if (Button_GoBack._CheckTouch())
        {
            MenuExit();
        }

        #endregion
    }

    private void Sound()
    {
        _Data data = _Data._Instance;
        #region Check_Touch

        if (Button_Effect._CheckTouch())
        {
            Image IconCheck = Button_Effect.transform.Find("Check").GetComponent<Image>();

            // The toggle's return value is treated as the new enabled state: true hides the Check,
            // and false shows it and logs the switch-off.
            if (data._Turn_Effect())
            {
                IconCheck.enabled = false;
            }
            else
            {
                IconCheck.enabled = true;
                _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Setting EFX", "efx off");
            }
        }
        if (Button_BGM._CheckTouch())
        {
            Image IconCheck = Button_BGM.transform.Find("Check").GetComponent<Image>();

            if (data._Turn_BGM())
            {
                IconCheck.enabled = false;
            }
            else
            {
                IconCheck.enabled = true;
                _Manager_8_GoogleAnalytics._Instance._LogEvent("Menu", "Setting BGM", "bgm off");
            }
        }
        #endregion
    }

    /// <summary>
    /// Moves the index with wraparound. With 5 images, Prev at 0 gives -1 + 5 = 4, and Next at 4
    /// gives 5 - 5 = 0; touching both in one frame cancels out. Images and language are updated
    /// only when the index changes.
    /// </summary>
    private void Language()
    {
        if(Language_Prev._CheckTouch())
        {
            Language_index_Changed--;

            if (Language_index_Changed < 0)
            {
                Language_index_Changed += Language_Images.Length;
            }
        }

        if (Language_Next._CheckTouch())
        {
            Language_index_Changed++;

            if(Language_index_Changed >= Language_Images.Length)
            {
                Language_index_Changed -= Language_Images.Length;
            }
        }

        if (Language_index == Language_index_Changed)
        {
            return;
        }

        Language_index = Language_index_Changed;

        // Hides all flags, then shows only the selected one.
        for (int i = 0; i < Language_Images.Length; i++)
        {
            Language_Images[i].enabled = false;
        }
        Language_Images[Language_index].enabled = true;

        // Indexes above 4 change the image but set no language.
        switch (Language_index)
        {
            case 0:
                {
                    _Data._Instance._SetLanguage(SystemLanguage.Korean);
                    break;
                }
            case 1:
                {
                    _Data._Instance._SetLanguage(SystemLanguage.English);
                    break;
                }
            case 2:
                {
                    _Data._Instance._SetLanguage(SystemLanguage.Japanese);
                    break;
                }
            case 3:
                {
                    _Data._Instance._SetLanguage(SystemLanguage.ChineseSimplified);
                    break;
                }
            case 4:
                {
                    _Data._Instance._SetLanguage(SystemLanguage.French);
                    break;
                }
        }
    }
    #endregion

    private void OnEnable()
    {
        // Cancels any running exit animation and replays the opening one on every activation.
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuOpen");
    }
    private IEnumerator Coroutine_MenuOpen()
    {
        checkCor = true;
        _Main_Manager_1_Event._Instance._Event_Touch_Disable();

        float timer = 0.2f;

        GameObject Base = transform.Find("_Prefab_Base").gameObject;
        Base.transform.localScale = Vector3.one * Scale_0;
        // Scale rate: (0.9 - 0.01) / 0.2 = 4.45 per second, about +0.074 per frame at 60 fps.
        float Value = (Scale_1 - Scale_0) / timer;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
            Base.transform.localScale += Vector3.one * Value * Time.deltaTime;
        }
        // Snaps to the exact end scale, because summed frame steps rarely land on it.
        Base.transform.localScale = Vector3.one * Scale_1;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();
        checkCor = false;
        yield break;
    }

    public void MenuExit()
    {
        // Ignored while opening or closing, so the exit animation cannot cut into the open
        // animation.
        if (checkCor)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine("Coroutine_MenuExit");
    }
    private IEnumerator Coroutine_MenuExit()
    {
        checkCor = true;
        _Main_Manager_1_Event._Instance._Event_Touch_Disable();

        float timer = 0.2f;

        GameObject Base = transform.Find("_Prefab_Base").gameObject;
        Base.transform.localScale = Vector3.one * Scale_1;
        // Same 4.45 per-second rate as opening, applied downward.
        float Value = (Scale_1 - Scale_0) / timer;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
            Base.transform.localScale -= Vector3.one * Value * Time.deltaTime;
        }
        Base.transform.localScale = Vector3.one * Scale_0;

        _Main_Manager_1_Event._Instance._Event_Touch_Enable();
        // Touch is re-enabled before deactivation; the next OnEnable replays the open animation.
        this.gameObject.SetActive(false);
        checkCor = false;
        yield break;
    }
}
