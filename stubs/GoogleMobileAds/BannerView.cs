// Stands in for the Google Mobile Ads banner (GoogleMobileAds.Api.BannerView): a load succeeds when
// the network is reachable, on a later frame; the banner is seen while it is loaded and shown, and
// prints `ad: banner shown` / `ad: banner hidden` when that changes.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		bool loaded, shown, destroyed, seen;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			shown = true;
		}

		public void LoadAd(AdRequest request)
		{
			Player.Later(() =>
			{
				if (destroyed) return;
				if (Player.Online)
				{
					loaded = true;
					Update();
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
				else
				{
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				}
			});
		}

		public void Show()
		{
			shown = true;
			Update();
		}

		public void Hide()
		{
			shown = false;
			Update();
		}

		public void Destroy()
		{
			destroyed = true;
			Update();
		}

		void Update()
		{
			bool now = loaded && shown && !destroyed;
			if (now == seen) return;
			seen = now;
			Player.Print(seen ? "ad: banner shown" : "ad: banner hidden");
		}
	}
}
