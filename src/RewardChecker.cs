/*
 * Tracks a one-time reward per page in PlayerPrefs. ChangePage picks the page's key and shows
 * either the reward button or the click image. The reward button asks AdMobMgr for a rewarded ad,
 * and GetReward records the claim and opens the epilogue scene.
 */
using UnityEngine;

public class RewardChecker : MonoBehaviour
{
    [SerializeField] private GameObject rewardButton;
    [SerializeField] private GameObject clickImage;

    private readonly string EPISODE_REWARD_KEY = "episode_reward";
    private string curKey = string.Empty;

    public void ChangePage(int page)
    {
        // Page 3 gives the key "episode_reward3"; a stored 0 or no entry means unclaimed.
        curKey = EPISODE_REWARD_KEY + page;

        if (PlayerPrefs.GetInt(curKey, 0) == 0)
        {
            rewardButton.SetActive(true);
            clickImage.SetActive(false);
        }
        else
        {
            rewardButton.SetActive(false);
            clickImage.SetActive(true);
        }
    }

    public void RewardButtonClick()
    {
        MonoSingleton<AdMobMgr>.Instance.ShowRewardAd();
    }

    public void GetReward()
    {
        PlayerPrefs.SetInt(curKey, 1);
        rewardButton.SetActive(false);
        clickImage.SetActive(true);
        MonoSingleton<SceneMgr>.Instance.LoadPageEpliogueScene();
    }
}
