// Stands in for the Google Mobile Ads full-screen ad (GoogleMobileAds.Api.InterstitialAd): a load
// succeeds when the network is reachable, on a later frame; a shown ad prints `ad: interstitial`,
// plays for 2 s of unscaled time and closes; the back key closes it at once.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		int shows;
		bool loaded, showing, destroyed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Player.Later(() =>
			{
				if (destroyed) return;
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
			Player.Print("ad: interstitial");
			Player.BackKey = () =>
			{
				Close();
				return true;
			};
			Player.After(2f, () =>
			{
				if (showing && show == shows) Close();
			});
		}

		void Close()
		{
			showing = false;
			Player.BackKey = null;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
