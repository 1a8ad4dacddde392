/*
 * Native ad formats; only the custom template format is defined.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate
	}
}
