/*
 * Hides the setting buttons on entry and returns to the page-story scene from the back button or
 * Escape. Escape closes the topmost open pop-up first, if there is one.
 */
using UnityEngine;

public class EpliogueButtonController : MonoBehaviour
{
    private void Awake()
    {
        MonoSingleton<SettingMgr>.Instance.ButtonSetActive(false);
    }

    public void BackButton()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        MonoSingleton<SceneMgr>.Instance.LoadPageStoryScene();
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
