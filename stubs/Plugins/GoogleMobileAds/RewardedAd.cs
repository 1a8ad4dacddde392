// Stand-in for the Google Mobile Ads plug-in: a rewarded ad that loads at once and, shown, is watched to the end and reports the reward.
using System;

namespace GoogleMobileAds.Api
{
	public class RewardedAd
	{
		public static int ShowCount { get; private set; }

		public event Action OnUserEarnedReward;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public bool IsLoaded { get; private set; }

		public RewardedAd(string adUnitId)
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
			OnUserEarnedReward?.Invoke();
		}
	}
}
