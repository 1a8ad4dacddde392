// Stand-in for the Google Mobile Ads plug-in: a banner that loads at once; IsShown tells the host whether it is on screen.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public static bool IsShown { get; private set; }

		public bool IsLoaded { get; private set; }

		public BannerView(string adUnitId, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
		}

		public void Show()
		{
			IsShown = IsLoaded;
		}

		public void Hide()
		{
			IsShown = false;
		}
	}
}
