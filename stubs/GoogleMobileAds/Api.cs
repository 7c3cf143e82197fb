// Stands in for the Google Mobile Ads plugin's small types (namespace GoogleMobileAds.Api):
// MobileAds, AdRequest and its Builder, AdSize, AdPosition, the event argument types, and the rules
// that the two full-screen ads share.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
	}

	// A load succeeds when the network is reachable, on a later frame. A shown ad prints its line,
	// starts on the next frame, plays for 2 s of unscaled time, then ends and closes; the back key
	// closes it at once, without its end.
	public abstract class FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		int shows;
		bool showing;
		internal bool loaded, destroyed;

		internal void Load()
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

		internal void Show(string what, Action started, Action ended)
		{
			if (!loaded) return;
			loaded = false;
			showing = true;
			int show = ++shows;
			Player.Print("ad: " + what);
			Player.BackKey = () =>
			{
				Close();
				return true;
			};
			Player.Later(() =>
			{
				if (showing && show == shows) started();
			});
			Player.After(2f, () =>
			{
				if (!showing || show != shows) return;
				ended();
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
