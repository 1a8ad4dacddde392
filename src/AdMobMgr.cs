using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobMgr : MonoSingleton<AdMobMgr>
{
	private const string BANNER_ID = "<AD_UNIT_ID_BANNER>";
	private const string INTERSTITIAL_ID = "<AD_UNIT_ID_INTERSTITIAL>";
	private const string REWARD_ID = "<AD_UNIT_ID_REWARD>";
	private const float INTERSTITIAL_DELAY = 30.0f;

	private BannerView _bannerView;
	private InterstitialAd _interstitialAd;
	private RewardedAd _rewardedAd;
	private float _lastInterstitialTime = -INTERSTITIAL_DELAY;

	private void Awake()
	{
		if (!InstanceCheck()) return;

		_bannerView = new BannerView(BANNER_ID, AdPosition.Bottom);
		_bannerView.LoadAd(new AdRequest());
		_interstitialAd = new InterstitialAd(INTERSTITIAL_ID);
		_interstitialAd.LoadAd(new AdRequest());
		_rewardedAd = new RewardedAd(REWARD_ID);
		_rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
		_rewardedAd.OnAdFailedToLoad += (sender, args) => Debug.Log(args.Message);
		_rewardedAd.LoadAd(new AdRequest());
	}

	public void ShowBannerAd()
	{
		_bannerView.Show();
	}

	public void HideBannerAd()
	{
		_bannerView.Hide();
	}

	public void ShowDelayInterstitialAd()
	{
		if (Time.time - _lastInterstitialTime < INTERSTITIAL_DELAY || !_interstitialAd.IsLoaded) return;

		_lastInterstitialTime = Time.time;
		_interstitialAd.Show();
		_interstitialAd.LoadAd(new AdRequest());
	}

	public void ShowRewardAd()
	{
		_rewardedAd.Show();
		_rewardedAd.LoadAd(new AdRequest());
	}

	private void HandleUserEarnedReward()
	{
		FindObjectOfType<LifeController>()?.GetReward();
		FindObjectOfType<RewardChecker>()?.GetReward();
	}
}
