/*
 * Handles the story page's buttons. On wake it shows the setting buttons and starts the
 * "waitingfortomorrow" music unless it is already playing, fading the volume in when music is
 * enabled. Back loads the page-2 scene and Escape closes the top popup, or acts as Back when no
 * popup is open.
 */
using UnityEngine;

public class PageStoryButtonController : MonoBehaviour
{
    [SerializeField] private GameObject rewardButton;
    private void Awake()
    {
        MonoSingleton<SettingMgr>.Instance.ButtonSetActive(true);

        if (MonoSingleton<SoundMgr>.Instance.GetPlayingBgmName() != "waitingfortomorrow")
        {
            MonoSingleton<SoundMgr>.Instance.PlayBgm("waitingfortomorrow");
            if (MonoSingleton<SettingMgr>.Instance.UseBgm)
                MonoSingleton<SoundMgr>.Instance.FadeBgmVolume(true, 1f);
        }
    }

    public void BackButton()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        MonoSingleton<SceneMgr>.Instance.LoadPage2Scene();
    }

    public void EpliogueButton()
    {
        // The epilogue button does nothing while rewardButton is still active.
        if (rewardButton.activeSelf) return;

        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        MonoSingleton<SceneMgr>.Instance.LoadPageEpliogueScene();
    }

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PopUp.IsOpenPopUp())
            {
                PopUp.CloseTopPopUp();
            }
            else
            {
                BackButton();
            }
        }
    }
}
