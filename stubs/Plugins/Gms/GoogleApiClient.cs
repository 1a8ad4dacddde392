// Stand-in for the Play Games Android API: the GoogleApiClient type name the first commit's Stats interface takes.
namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient
	{
	}
}
