// Stands in for the Google Mobile Ads rewarded video (GoogleMobileAds.Api.RewardBasedVideoAd, one
// shared instance): a load succeeds when the network is reachable, on a later frame; a shown video
// prints `ad: rewarded video`, starts on the next frame, plays for 2 s of unscaled time, then
// rewards and closes; the back key closes it at once with no reward.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		int shows;
		bool loaded, showing;

		// A reset (StandIn.Player.Reset) brings a fresh instance without the old handlers.
		static RewardBasedVideoAd()
		{
			Player.Resetting += () => Instance = new RewardBasedVideoAd();
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Player.Later(() =>
			{
				if (Player.Online)
				{
					loaded = true;
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
				else
				{
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				}
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			showing = true;
			int show = ++shows;
			Player.Print("ad: rewarded video");
			Player.BackKey = () =>
			{
				Close();
				return true;
			};
			Player.Later(() =>
			{
				if (showing && show == shows) OnAdStarted?.Invoke(this, EventArgs.Empty);
			});
			Player.After(2f, () =>
			{
				if (!showing || show != shows) return;
				OnAdRewarded?.Invoke(this, new Reward());
				Close();
			});
		}

		void Close()
		{
			showing = false;
			Player.BackKey = null;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
