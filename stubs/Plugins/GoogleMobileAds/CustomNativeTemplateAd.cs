// Stand-in for the Google Mobile Ads plug-in: the type name the first commit's CustomNativeEventArgs holds.
namespace GoogleMobileAds.Api
{
	public class CustomNativeTemplateAd
	{
	}
}
