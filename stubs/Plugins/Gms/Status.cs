// Stand-in for the Play Games Android API: the Status type name the first commit's Result interface returns.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
