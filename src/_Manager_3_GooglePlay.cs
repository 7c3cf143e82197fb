using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine.SocialPlatforms.GameCenter;

public class _Manager_3_GooglePlay : _Singleton<_Manager_3_GooglePlay>
{
    public string IOS_BoardID;

    protected override void Awake()
    {
        base.Awake();

        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.Activate();
    }

    public void _1_LogIn()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return;

        if (Social.localUser.authenticated == true)
            return;

        Social.localUser.Authenticate((bool success) =>
        {
        });
    }

    public void _2_LogOut()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return;

        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void _3_Report_Time(float time)
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return;

        if (Social.localUser.authenticated == false)
            return;

        if (Application.isEditor == true)
            return;

        String BoardID = String.Empty;
#if UNITY_ANDROID
        BoardID = @"YOUR_LEADERBOARD_ID";
#elif UNITY_IPHONE
        BoardID = IOS_BoardID;
#endif

        Social.ReportScore(((long)(time * 1000)), BoardID, (bool success) =>
        {
        });
    }

    public void _4_Show_Leaderboard()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
            return;

        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(@"YOUR_LEADERBOARD_ID");
            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            if (success == true)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(@"YOUR_LEADERBOARD_ID");
            }
        });
    }
}
