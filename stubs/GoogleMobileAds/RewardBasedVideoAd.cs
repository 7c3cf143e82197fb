// Stands in for the Google Mobile Ads rewarded video (GoogleMobileAds.Api.RewardBasedVideoAd, one
// shared instance): the rules of FullScreenAd (Api.cs); a shown video prints `ad: rewarded video`,
// starts on the next frame, and after 2 s rewards and closes; the back key closes it with no reward.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd : FullScreenAd
	{
		public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		// A reset (StandIn.Player.Reset) brings a fresh instance without the old handlers.
		static RewardBasedVideoAd()
		{
			Player.Resetting += () => Instance = new RewardBasedVideoAd();
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Load();
		}

		public void Show()
		{
			Show("rewarded video", () => OnAdStarted?.Invoke(this, EventArgs.Empty), () => OnAdRewarded?.Invoke(this, new Reward()));
		}
	}
}
