/*
 * Shows the current map's sprite and name when a stage is completed, and plays the success sound.
 * The image then fades in over 1.5 seconds. After the fade it turns on the completion animation.
 * One second later it requests a delayed interstitial ad, may open the review pop-up once, and
 * reveals the list button. Escape or the list button returns to the previous scene.
 */
using System.Collections;
using Picross;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CompleteMapImage : MonoBehaviour
{
    
    [SerializeField] private GameObject completeAni;
    [SerializeField] private GameObject listButton;
    [SerializeField] private Text nameText;
    [SerializeField] private PopUp reviewPopUp;
    
    private Image _image;
    
    void Awake()
    {
        _image = GetComponent<Image>();
        _image.sprite = MonoSingleton<MapMgr>.Instance.CurMapData.Sprite;
        nameText.text = MonoSingleton<MapMgr>.Instance.CurMapData.NAME;

        StartCoroutine(ShowImage(1.5f));
        MonoSingleton<SoundMgr>.Instance.PlayEfx("game_success");
    }
    
    private IEnumerator ShowImage(float lerpTime)
    {
        float elapsedTime = 0;
        // fillAmount is forced to 1 so the whole sprite is visible, and only alpha animates.
        _image.fillAmount = 1;
        
        while (elapsedTime < lerpTime)
        {
            elapsedTime += Time.deltaTime;
            // The ratio climbs by deltaTime/1.5 each frame, so at 60 fps it takes about 90 frames
            // to reach 1.
            _image.SetAlpha(elapsedTime / lerpTime);
            yield return null;
        }
        
        completeAni.SetActive(true);
        // Invoke by name runs ShowAd one second after the completion animation is turned on.
        Invoke(nameof(ShowAd), 1.0f);
    }

    public void ListButton()
    {
        MonoSingleton<SceneMgr>.Instance.LoadPrevScene();
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ListButton();
        }
    }
    
    private void ShowAd()
    {
        MonoSingleton<AdMobMgr>.Instance.ShowDelayInterstitialAd();
        // The float cast keeps this from being integer division, which would give 0 below 100%.
        // For example, 6 of 20 maps gives 0.3 and opens the pop-up, while 5 of 20 gives 0.25 and
        // does not.
        if (!MonoSingleton<SettingMgr>.Instance.IsShowReviewPopUp &&
            ((float)MonoSingleton<MapMgr>.Instance.CompleteCount / 
             MonoSingleton<MapMgr>.Instance.list_MapInfo.Count) >= 0.3f)
        {
            reviewPopUp.OpenPopUp();
            // Recording the showing makes the first condition false on every later completion.
            MonoSingleton<SettingMgr>.Instance.SetShowReviewPopUp();
        }
        // The list button appears only after the ad and review step has run.
        listButton.SetActive(true);
    }
}
