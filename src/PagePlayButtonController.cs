/*
 * Handles the play page's popup buttons, reward ad and settings. Replay and list run the maker
 * effect on a chosen button transform and then load a scene. Escape closes the top popup, or opens
 * the back popup when none is open.
 */
using UnityEngine;

public class PagePlayButtonController : MonoBehaviour
{
    [SerializeField] private PopUp backPopUp;
    [SerializeField] private MakerEffect makerEffect;

    [SerializeField] private Transform backPopUpResetPlay;
    [SerializeField] private Transform backPopUpList;
    [SerializeField] private Transform failPopUpReplay;
    [SerializeField] private Transform failPopUpList;

    private void Awake()
    {
        MonoSingleton<SettingMgr>.Instance.ButtonSetActive(false);
    }


    public void BackButton()
    {
        backPopUp.OpenPopUp();
    }

    public void ResetPlayButton(int transformIndex)
    {
        // Deletes the saved map before the effect starts, not after the scene loads.
        Picross.MapMgr.Instance.DeleteSavedMap();

        // Index 0 picks the back popup's replay button; any other value picks the fail popup's.
        var trans = transformIndex == 0 ? backPopUpResetPlay : failPopUpReplay;
        StartCoroutine(makerEffect.Play(trans, 0.25f, MonoSingleton<SceneMgr>.Instance.LoadRePlayScene));
    }


    public void ListButton(int transformIndex)
    {
        // Same rule as replay: 0 means the back popup's list button; anything else means the fail
        // popup's.
        var trans = transformIndex == 0 ? backPopUpList : failPopUpList;
        StartCoroutine(makerEffect.Play(trans, 0.25f, MonoSingleton<SceneMgr>.Instance.LoadPrevScene));
    }

    public void RewardButton()
    {
        MonoSingleton<AdMobMgr>.Instance.ShowRewardAd();
    }

    public void SettingButton()
    {
        MonoSingleton<SettingMgr>.Instance.OpenPopUp();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes only the topmost open popup; the back popup opens only when none is
            // open.
            if (PopUp.IsOpenPopUp())
                PopUp.CloseTopPopUp();
            else
                backPopUp.OpenPopUp();
        }
    }
}
