// Stand-in for the Play Games Android API: the result type name the first commit's Stats interface loads.
namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
