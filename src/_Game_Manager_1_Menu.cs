/*
 * Shows the pause and game-over menus for a running game. Both menus start hidden. Each frame,
 * touching the pause button opens the pause menu, unless either menu is already showing. The app
 * being paused also opens it, unless time is already stopped. _GameOver shows the game-over menu
 * and reports the game timer through the Google Play manager.
 */
using UnityEngine;
using AlveZo;

public class _Game_Manager_1_Menu : _Singleton<_Game_Manager_1_Menu>
{
    #region MemberVariable

    #region SerializeField

    [SerializeField] public _Button Button_Pause;
    [SerializeField] public GameObject Menu_Pause;
    

    #endregion
    
    private _Game_Data data;

    [SerializeField] public GameObject Menu_GameOver;

    #endregion

    #region CustomMethod
    private void Start()
    {
        // Cached here, so _GameOver relies on Start having run first.
        data = _Game_Data._Instance;

        Menu_Pause.SetActive(false);
        Menu_GameOver.SetActive(false);
    }

    private void Update()
    {
        // While either menu is showing, the pause button is not polled.
        if (Menu_Pause.activeSelf)
        {
            return;
        }

        if(Menu_GameOver.activeSelf)
        {
            return;
        }      

        Check_Pause();
    }

    private void Check_Pause()
    {
        if (Button_Pause._CheckTouch())
        {
            Menu_Pause.SetActive(true);  
        }
    }

    public void _GameOver()
    {
        Menu_GameOver.SetActive(true);

        _Manager_3_GooglePlay._Instance._3_Report_Time(data.timer_Game);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            return;
        }

        // With a time scale of zero, time is already frozen, so the pause menu is not forced open
        // on top of that state.
        if(Time.timeScale == 0f)
        {
            return;
        }

        Menu_Pause.SetActive(true);
    }

    #endregion
}
