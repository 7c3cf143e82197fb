// Stands in for the Google Mobile Ads full-screen ad (GoogleMobileAds.Api.InterstitialAd): the
// rules of FullScreenAd (Api.cs); a shown ad prints `ad: interstitial` and closes after 2 s.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public void Show()
		{
			Show("interstitial", () => { }, () => { });
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
