/*
 * Runs the second menu. It makes the same BGM check as the other menus and shows the banner ad,
 * which Page1 hides again. The item and story buttons run the makerEffect coroutine on the pressed
 * button for 0.25 seconds and pass it a scene-load method to call. The story button also fades the
 * BGM out first when BGM is enabled. The back button and Escape return to Page1.
 */
using Picross;
using UnityEngine;

public class Page2ButtonController : MonoBehaviour
{
    [SerializeField] private MakerEffect makerEffect;
    [SerializeField] private Transform itemButton;
    [SerializeField] private Transform storyButton;
    
    private void Awake()
    { 
        if (MonoSingleton<SoundMgr>.Instance.GetPlayingBgmName() != "lovely-waltz")
        {
            MonoSingleton<SoundMgr>.Instance.PlayBgm("lovely-waltz");
            if (MonoSingleton<SettingMgr>.Instance.UseBgm)
            {
                MonoSingleton<SoundMgr>.Instance.FadeBgmVolume(true, 1.0f);
            }
        }
        MonoSingleton<AdMobMgr>.Instance.ShowBannerAd();
    }

    public void ItemButton()
    {
        // The scene-load method is passed as a delegate, not called here, so loading waits on
        // makerEffect.Play.
        StartCoroutine(makerEffect.Play(itemButton, 0.25f, MonoSingleton<SceneMgr>.Instance.LoadPageItemScene));
    }

    public void StoryButton()
    {
        // The fade-out happens only when BGM is enabled, matching the condition used for the
        // fade-in on entry.
        if(MonoSingleton<SettingMgr>.Instance.UseBgm)
            MonoSingleton<SoundMgr>.Instance.FadeBgmVolume(false, 1.0f);
        StartCoroutine(makerEffect.Play(storyButton, 0.25f, MonoSingleton<SceneMgr>.Instance.LoadPageStoryScene));
    }

    public void BackButton()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        MonoSingleton<SceneMgr>.Instance.LoadPage1Scene(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(PopUp.IsOpenPopUp())
                PopUp.CloseTopPopUp();
            else
                BackButton();
        }
    }
}
