using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Wraps the shared reward video instance; the outcome is left in Result for the caller to poll
/// through _2_RewardResult.
/// </summary>
public class _Manager_6_RewardVideo : _Singleton<_Manager_6_RewardVideo> {
	public string ID_Android;
	public string ID_IOS;

	public RewardBasedVideoAd Reward;
	private bool isRewarded;

	public _Enum_RewardVideo Result;

	public void _0_LoadAd() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

		// The instance is shared, so handlers are attached only once; attaching on every load
		// would fire each handler several times.
		if (Reward == null) {
			Reward = RewardBasedVideoAd.Instance;
			Reward.OnAdFailedToLoad += _3_Event_FailedToLoad;
			Reward.OnAdClosed += _4_Event_Closed;
			Reward.OnAdStarted += _5_Event_Started;
			Reward.OnAdRewarded += _6_Event_Rewarded;
			Reward.OnAdLoaded += _7_Event_Success;
		}

		AdRequest adRequest = _Manager_5_Ads._Instance.request_Video;
		if (adRequest == null) return;
#if UNITY_IPHONE
		Reward.LoadAd(adRequest, ID_IOS);
#else
		Reward.LoadAd(adRequest, ID_Android);
#endif
	}

	public bool _1_ShowRewardVideo() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return false;

		// Reward is null if _0_LoadAd never got past its connection check, but the connection
		// check above returns first in that case.
		if (!Reward.IsLoaded())  return false;
				Result = _Enum_RewardVideo.No;
				Reward.Show();
				return true;
	}

	/// <summary>
	/// Reading the result resets it to No, so each outcome is reported once.
	/// </summary>
	public _Enum_RewardVideo _2_RewardResult() {
		_Enum_RewardVideo result = Result;
		Result = _Enum_RewardVideo.No;
		return result;
	}

	private void _3_Event_FailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		_0_LoadAd();
		++_Manager_5_Ads._Instance.Debug_Number_Fail_Video;
	}

	private void _4_Event_Closed(object sender, System.EventArgs args) {
		// OnAdRewarded arrives before close when the video was watched; close without it counts as
		// Skip.
		if (isRewarded) {
			isRewarded = false;
			Result = _Enum_RewardVideo.Success;
		} else {
			Result = _Enum_RewardVideo.Skip;
		}

		_0_LoadAd();
	}

	private void _5_Event_Started(object sender, System.EventArgs args) {
		Result = _Enum_RewardVideo.No;
	}

	private void _6_Event_Rewarded(object sender, Reward args) {
		isRewarded = true;
	}

	private void _7_Event_Success(object sender, System.EventArgs args) {
		++_Manager_5_Ads._Instance.Debug_Number_Success_Video;
	}
}
