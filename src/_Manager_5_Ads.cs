using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Manages the banner and the full-screen ad; each failed or closed ad is destroyed and replaced by
/// a fresh one.
/// </summary>
public class _Manager_5_Ads : _Singleton<_Manager_5_Ads> {
	public InterstitialAd InterAd;
	public string ID_InterAd_Android = string.Empty;
	public string ID_InterAd_IOS = string.Empty;
	[HideInInspector]public bool _isShowing;

	public void CreateNewInterAd() {
		// Handlers are detached before Destroy so a late event from the old ad cannot start a
		// second reload chain.
		if (InterAd != null) {
			InterAd.OnAdLoaded -= Success_InterAd;
			InterAd.OnAdClosed -= Closed_InterAd;
			InterAd.OnAdFailedToLoad -= ReLoad_InterAd;
			InterAd.Destroy();
		}

		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;
		// request_Inter is only built in Start after a connection check, so this stays null when
		// the game started offline.
		if(request_Inter == null) return;

#if UNITY_IPHONE
		InterAd = new InterstitialAd(ID_InterAd_IOS);
#else
		InterAd = new InterstitialAd(ID_InterAd_Android);
#endif
		_isShowing = false;
		InterAd.LoadAd(request_Inter);
		InterAd.OnAdLoaded += Success_InterAd;
		InterAd.OnAdClosed += Closed_InterAd;
		InterAd.OnAdFailedToLoad += ReLoad_InterAd;
	}

	void Success_InterAd(object sender, System.EventArgs args){
		++Debug_Number_Success_Inter;
	}

	void Closed_InterAd(object sender, System.EventArgs args){ 
		_isShowing = false;
		CreateNewInterAd();
	}

	void ReLoad_InterAd(object sender, AdFailedToLoadEventArgs args){
		// A failed load retries at once through CreateNewInterAd, which stops only when the
		// connection check or the null request fails.
		CreateNewInterAd();
		++Debug_Number_Fail_Inter;
	}

	private int Debug_Number_Fail_Banner, Debug_Number_Success_Banner;
	private int Debug_Number_Fail_Inter, Debug_Number_Success_Inter;
	public int Debug_Number_Fail_Video, Debug_Number_Success_Video;

	public AdRequest _Request() {
		return new AdRequest.Builder().Build();
	}
		AdRequest request_Banner, request_Inter;
		public AdRequest request_Video;

	/// <summary>
	/// Without a connection at start nothing is initialised and every request stays null, so no ad
	/// is ever loaded in this session.
	/// </summary>
	void Start() {
		if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

		MobileAds.Initialize("YOUR_ADMOB_APP_ID");

		request_Banner = _Request();
		request_Inter = _Request();
		request_Video = _Request();

		// The reward video manager reads request_Video, so it must be loaded after the requests
		// are built.
		_Manager_6_RewardVideo._Instance._0_LoadAd();

		CreateNewBanner();
		CreateNewInterAd();
	}

		void CreateNewBanner() {
			if (Banner != null) {
				Banner.OnAdLoaded -= Success_Banner;
				Banner.OnAdFailedToLoad -= ReLoad_Banner;
				Banner.Destroy();
			}

			if(!_Manager_9_CheckInternet._Instance._CheckConnection() ) return;

			if (request_Banner == null) return;

#if UNITY_IPHONE
				Banner = new BannerView(ID_Banner_IOS, AdSize.SmartBanner, AdPosition.Top);
#else
				Banner = new BannerView(ID_Banner_Android, AdSize.SmartBanner, AdPosition.Top);
#endif
				Banner.LoadAd(request_Banner);
				// The banner is created hidden; it appears only through _Check_RemoveAds_Banner.
				Banner.Hide();
				Banner.OnAdLoaded += Success_Banner;
				Banner.OnAdFailedToLoad += ReLoad_Banner;
		}

		void Success_Banner(object sender, System.EventArgs args){
			++Debug_Number_Success_Banner;
		}

		void ReLoad_Banner(object sender, AdFailedToLoadEventArgs args){
			CreateNewBanner();
			++Debug_Number_Fail_Banner;
		}

		public string ID_Banner_Android = string.Empty;
		public string ID_Banner_IOS = string.Empty;

		BannerView Banner;

		public void _Check_RemoveAds_Banner() {
			if (Banner == null) return;

			// Ad removal is trusted only once the "Restored" key exists; without it the banner is
			// shown even if the purchase check would say otherwise.
			if(PlayerPrefs.HasKey("Restored")) {
				if(_Manager_4_IAP._Instance.Check_AdsRemoved() ) {
					Banner.Hide();
					return;
				}
			}
			Banner.Show();
		}

	public void _HideBanner() {
		if(Banner == null) return;
		Banner.Hide();
	}

	/// <summary>
	/// Returns false when no ad is ready or ads are removed, so the caller can continue without
	/// waiting for a close event.
	/// </summary>
	public bool _ShowInterAd() {
		if(InterAd == null) return false;
		if(InterAd.IsLoaded() == false) return false;
		if(PlayerPrefs.HasKey("Restored")) {
			if(_Manager_4_IAP._Instance.Check_AdsRemoved() ) return false;
		}
		InterAd.Show();
		_isShowing = true;
		return true;
	}
}
