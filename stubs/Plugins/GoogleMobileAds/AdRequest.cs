// Stand-in for the Google Mobile Ads plug-in: an ad request (nothing to fill in; ads load at once).
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
