// Stand-in for the Google Mobile Ads plug-in: a banner that loads at once; IsShown tells the host whether it is on screen.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public static bool IsShown { get; private set; }

		public string AdUnitId { get; }
		public AdPosition Position { get; }
		public bool IsLoaded { get; private set; }

		public BannerView(string adUnitId, AdPosition position)
		{
			AdUnitId = adUnitId;
			Position = position;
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
