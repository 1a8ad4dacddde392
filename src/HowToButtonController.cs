/*
 * Starts the "lovely-waltz" BGM on entering the how-to scene unless it is already playing, and
 * fades the volume in when BGM is enabled. The cancel button or Escape returns to Page1; Escape
 * closes the topmost pop-up first, if there is one.
 */
using Picross;
using UnityEngine;

public class HowToButtonController : MonoBehaviour
{
    void Awake()
    {
        // Checking the playing track means that arriving from a menu already playing it does not
        // restart the music.
        if (MonoSingleton<SoundMgr>.Instance.GetPlayingBgmName() != "lovely-waltz")
        {
            MonoSingleton<SoundMgr>.Instance.PlayBgm("lovely-waltz");
            if (MonoSingleton<SettingMgr>.Instance.UseBgm)
            {
                MonoSingleton<SoundMgr>.Instance.FadeBgmVolume(true, 1.0f);
            }
        }
    }
    
    public void CancelButton()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        MonoSingleton<SceneMgr>.Instance.LoadPage1Scene();
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(PopUp.IsOpenPopUp())
                PopUp.CloseTopPopUp();
            else
                CancelButton();
        }
    }
}
