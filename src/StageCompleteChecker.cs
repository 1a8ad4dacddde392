/*
 * Turns on one stage image for each completed normal map and unlocks the achievement with the same
 * index. It also shows the all-clear button when MapMgr reports every map cleared. When the first
 * stage image is still hidden, which means no map is completed, it shows a localized hint to fill
 * the cafe instead.
 */
using Picross;
using UnityEngine;
using UnityEngine.UI;

public class StageCompleteChecker : MonoBehaviour
{
	[SerializeField] private GameObject[] stageImages;
	[SerializeField] private GameObject allClearButton;

	[SerializeField] private GameObject cafeFillInfo;
	[SerializeField] private Text cafeFillInfoText;

	void Start()
	{
		// CompleteCheck runs first, because the branch below reads the image state it sets.
		CompleteCheck();
		if (stageImages[0].activeSelf)
		{
			cafeFillInfo.SetActive(false);
		}
		else
		{
			cafeFillInfo.SetActive(true);
			SetCafeFillInfoText();
		}
	}

	private void CompleteCheck()
	{
		// The completed count must not exceed stageImages.Length. For example, 3 completed maps
		// turn on images 0 to 2 and unlock achievements 0 to 2.
		int completeCnt = MonoSingleton<NormalMapMgr>.Instance.GetCompletedCount();
		for (int i = 0; i < completeCnt; i++)
		{
			stageImages[i].SetActive(true);
			// The unlock call is repeated for every completed index each time the scene starts.
			GPGSMgr.UnlockAchievement(i);
		}

		allClearButton.SetActive(MonoSingleton<MapMgr>.Instance.IsAllClear());
	}

	private void SetCafeFillInfoText()
	{
		// Korean is the default, replaced for English and Japanese.
		string text = "[ITEM] 퍼즐을 풀어 카페를 채워주세요";
		if (SettingMgr.LANGUAGE == Language.English) text = "solve the [ITEM] puzzle and fill in the cafe";
		else if (SettingMgr.LANGUAGE == Language.日本語) text = "[ITEM] パズルを解いてカフェを埋める";
		
		cafeFillInfoText.text = text;
	}
}
