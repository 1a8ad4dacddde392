// Stand-in for the Play Games Android API: the PendingResult type name the first commit's Stats interface returns.
namespace Com.Google.Android.Gms.Common.Api
{
	public interface PendingResult<R>
	{
	}
}
