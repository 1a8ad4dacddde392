// Stand-in for the Google Mobile Ads plug-in: an interstitial that loads at once, is used up by Show, and counts its shows in ShowCount.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public static int ShowCount { get; private set; }

		public bool IsLoaded { get; private set; }

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
		}

		public void Show()
		{
			if (!IsLoaded) return;
			IsLoaded = false;
			ShowCount++;
		}
	}
}
