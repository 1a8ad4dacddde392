/*
 * Runs the main menu. On start it makes sure the menu BGM is playing, shows the setting buttons
 * and hides the banner ad. Each public handler plays a button sound and then starts the game or
 * opens the how-to scene, the intro, the store page or achievements, or quits. Escape closes the
 * topmost pop-up or, when none is open, opens the exit pop-up instead of leaving at once.
 */
using Picross;
using UnityEngine;

public class Page1ButtonController : MonoBehaviour
{
	[SerializeField] private PopUp exitPopUp;

	private void Start()
	{
		// This is the same check used by the other menu scenes, so moving between them keeps the
		// track playing without a restart.
		if (MonoSingleton<SoundMgr>.Instance.GetPlayingBgmName() != "lovely-waltz")
		{
			MonoSingleton<SoundMgr>.Instance.PlayBgm("lovely-waltz");
			if (MonoSingleton<SettingMgr>.Instance.UseBgm)
			{
				MonoSingleton<SoundMgr>.Instance.FadeBgmVolume(true, 1.0f);
			}
		}

		MonoSingleton<SettingMgr>.Instance.ButtonSetActive(true);
		// The banner is hidden here because Page2 shows it.
		MonoSingleton<AdMobMgr>.Instance.HideBannerAd();
	}
	
	public void StartButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("main_next_button");
		MonoSingleton<SceneMgr>.Instance.LoadPage2Scene();
	}
    
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(PopUp.IsOpenPopUp())
				PopUp.CloseTopPopUp();
			else
				exitPopUp.OpenPopUp();
		}
	}

	public void HowToButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
		MonoSingleton<SceneMgr>.Instance.LoadHowToScene();
	}

	public void IntroButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("Intro_button");
		MonoSingleton<SceneMgr>.Instance.LoadIntroScene();
	}

	public void ReviewButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
		Application.OpenURL("market://details?id=com.milenor.picrosshana");
	}

	public void ExitButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}

	public void AchievementButton()
	{
		MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
		Singleton<GPGSMgr>.Instance.ShowAchievementUI();
	}
}
