/*
 * Single scene object holding the player's options. It loads each option from PlayerPrefs, binds
 * it to an on/off toggle in the settings popup, and writes it back whenever that toggle changes.
 * Awake fills static screen and language values plus the first-play and review flags. Start loads
 * the options and subscribes the toggles. Auto check, auto fill, map colour, zoom and one-hand
 * mode are reported to changeController, which is told to apply them when the popup closes. Music
 * and sound go straight to SoundMgr.
 */
using UnityEngine;

public class SettingMgr : MonoSingleton<SettingMgr> {
    [SerializeField]
    private GameObject settingButton;

    [SerializeField]
    private PopUp popUp;

    [SerializeField]
    private OnOffToggle autoCheckToggle;

    [SerializeField]
    private OnOffToggle autoFillToggle;

    [SerializeField]
    private OnOffToggle mapColorToggle;

    [SerializeField]
    private OnOffToggle bgmToggle;

    [SerializeField]
    private OnOffToggle soundToggle;

    [SerializeField]
    private OnOffToggle zoomToggle;

    [SerializeField]
    private OnOffToggle oneHandeModeToggle;

    public SettingChangeController changeController;
    private readonly string REVIEW_KEYWORD = "ShowReviewPopUp";
    public static int LANGUAGE { get; private set; }
    public static float CANVAS_SCALE_MATCH { get; private set; }
    public static float CAMERA_ORTHOGRAPHIC_SIZE { get; private set; }
    public bool UseAutoCheck { get; private set; }
    public bool UseAutoFill { get; private set; }
    public bool UseMapColor { get; private set; }
    public bool UseBgm { get; private set; }
    public bool UseSound { get; private set; }
    public bool UseZoom { get; private set; }
    public bool UseOneHandMode { get; private set; }
    public bool IsFirstPlay { get; set; }
    public bool IsShowReviewPopUp { get; set; }

    public static bool GetFirstPlay() {
        // A missing key reads as 1, so every launch counts as the first until SetNotFirstPlay
        // stores 0.
        return PlayerPrefs.GetInt("FirstPlay2", 1) == 1;
    }

    private void Awake() {
        if (!InstanceCheck()) {
            return;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        // Integer arithmetic giving the width a 9:16 screen of this height would have. At 1920
        // high this is 1080, so a 1080 wide screen gives 1; at 2400 high this is 1350, so 1080
        // wide gives 0.
        int height = Screen.height / 16 * 9;
        if (height > Screen.width) {
            CANVAS_SCALE_MATCH = 0;
        } else {
            CANVAS_SCALE_MATCH = 1;
        }
        // The float cast keeps the ratio fractional; 1920 by 1080 gives 288 * 1.777… ≈ 512.
        CAMERA_ORTHOGRAPHIC_SIZE = 288 * ((float)Screen.height / Screen.width);
        IsFirstPlay = GetFirstPlay();
        InitLanguage();
        IsShowReviewPopUp = PlayerPrefs.GetInt(REVIEW_KEYWORD, 0) == 1;
    }

    private void Start() {
        // Closing the popup is what applies the options gathered by changeController.
        popUp.closeEvent += Change;
        Init();
    }

    private void Init() {
        UseAutoCheck = PlayerPrefs.GetInt("UseAutoCheck", 1) == 1;
        UseAutoFill = PlayerPrefs.GetInt("UseAutoFill", 1) == 1;
        UseMapColor = PlayerPrefs.GetInt("UseMapColor", 1) == 1;
        UseBgm = PlayerPrefs.GetInt("UseBgm", 1) == 1;
        UseSound = PlayerPrefs.GetInt("UseSound", 1) == 1;
        UseZoom = PlayerPrefs.GetInt("UseZoom", 1) == 1;
        // One-hand mode is off by default while every other option defaults to on.
        UseOneHandMode = PlayerPrefs.GetInt("UseOneHandMode", 0) == 1;

        autoCheckToggle.Init(UseAutoCheck);
        autoCheckToggle.OnChange += SetAutoCheck;
        autoFillToggle.Init(UseAutoFill);
        autoFillToggle.OnChange += SetAutoFill;
        mapColorToggle.Init(UseMapColor);
        mapColorToggle.OnChange += SetMapColor;

        bgmToggle.Init(UseBgm);
        bgmToggle.OnChange += SetBgm;

        soundToggle.Init(UseSound);
        soundToggle.OnChange += SetSound;

        zoomToggle.Init(UseZoom);
        zoomToggle.OnChange += SetZoom;

        oneHandeModeToggle.Init(UseOneHandMode);
        oneHandeModeToggle.OnChange += SetOneHandMode;
    }

    private void InitLanguage() {
        SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.Korean) {
            // Korean uses the literal 0 while the other branches use Language constants.
            LANGUAGE = 0;
        } else if (language == SystemLanguage.Japanese) {
            LANGUAGE = Language.日本語;
        } else {
            LANGUAGE = Language.English;
        }
    }

    /// <summary>
    /// Sets the value and the toggle's state only; nothing is saved to PlayerPrefs and
    /// changeController is not told.
    /// </summary>
    public void InitAutoCheck(bool value) {
        UseAutoCheck = value;
        autoCheckToggle.Init(UseAutoCheck);
    }

    private void SetAutoCheck(bool value) {
        UseAutoCheck = value;
        // The map colour toggle can be used only while auto check is on; this runs only on a
        // change, not during Init.
        mapColorToggle.SetInteractable(value);
        // changeController is optional; when it is unset the option is still stored and saved.
        if (changeController) {
            changeController.SetChange(SettingChangeController.Setting.AutoCheck);
        }
        PlayerPrefs.SetInt("UseAutoCheck", UseAutoCheck ? 1 : 0);
    }

    private void SetAutoFill(bool value) {
        UseAutoFill = value;
        if (changeController) {
            changeController.SetChange(SettingChangeController.Setting.AutoFill);
        }
        PlayerPrefs.SetInt("UseAutoFill", UseAutoFill ? 1 : 0);
    }

    private void SetMapColor(bool value) {
        UseMapColor = value;
        if (changeController) {
            changeController.SetChange(SettingChangeController.Setting.MapColor);
        }
        PlayerPrefs.SetInt("UseMapColor", UseMapColor ? 1 : 0);
    }

    private void SetBgm(bool value) {
        UseBgm = value;
        // Music is switched fully on or off as volume 1 or 0, at once rather than on popup close.
        SoundMgr.Instance.ChangeBgmVolume(UseBgm ? 1 : 0);
        PlayerPrefs.SetInt("UseBgm", UseBgm ? 1 : 0);
    }

    private void SetSound(bool value) {
        UseSound = value;
        SoundMgr.Instance.ChangeEfxVolume(UseSound ? 1 : 0);
        PlayerPrefs.SetInt("UseSound", UseSound ? 1 : 0);
    }

    private void SetZoom(bool value) {
        UseZoom = value;
        if (changeController) {
            changeController.SetChange(SettingChangeController.Setting.Zoom);
        }
        PlayerPrefs.SetInt("UseZoom", UseZoom ? 1 : 0);
    }

    private void SetOneHandMode(bool value) {
        UseOneHandMode = value;
        if (changeController) {
            changeController.SetChange(SettingChangeController.Setting.OneHandeMode);
        }
        PlayerPrefs.SetInt("UseOneHandMode", UseOneHandMode ? 1 : 0);
    }

    public void ButtonSetActive(bool value) {
        settingButton.SetActive(value);
    }

    public void OpenPopUp() {
        // The click sound plays only when the popup is not already open, but OpenPopUp is called
        // either way.
        if (!popUp.IsOpen) {
            SoundMgr.Instance.PlayEfx("basic_button");
        }
        popUp.OpenPopUp();
    }

    public void Change() {
        // Forwards the popup's close event so changeController applies whatever SetChange
        // recorded.
        if (changeController) {
            changeController.Change();
        }
    }

    public void SetNotFirstPlay() {
        IsFirstPlay = false;
        PlayerPrefs.SetInt("FirstPlay2", 0);
    }

    public void SetShowReviewPopUp() {
        IsShowReviewPopUp = true;
        PlayerPrefs.SetInt(REVIEW_KEYWORD, 1);
    }
}
