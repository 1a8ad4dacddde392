using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class Loading : MonoBehaviour
{
    private const float ANIM_TIME = 2.0f;

    [SerializeField] private GameObject animationObject;
    [SerializeField] private GameObject videoTexture;
    [SerializeField] private GameObject backGroundImage;
    [SerializeField] private VideoPlayer videoPlayer;
    
    private bool logicCallBackCheck = false;
    private bool isPlayAnim = false;

    void Start()
    {
        StartCoroutine(LoadNextScene());
    }

    void Update()
    {
        // Runs once when the prepared video stops playing: swaps the video for the loading
        // animation and starts sign-in.
        if (!isPlayAnim && videoPlayer.isPrepared && !videoPlayer.isPlaying)
        {
            isPlayAnim = true;
            backGroundImage.SetActive(true);
            videoTexture.SetActive(false);
            animationObject.SetActive(true);
            Singleton<GPGSMgr>.Instance.SignIn((value) => { logicCallBackCheck = true;});
        }
    }

    private IEnumerator LoadNextScene()
    {
        float elapsedTime = 0.0f;

        AsyncOperation op = SceneManager.LoadSceneAsync("MgrLoading");
        // Holding activation keeps progress at 0.9 until the conditions below allow the switch.
        op.allowSceneActivation = false;

        while (!op.isDone)
        {
            // 로딩 애니메이션이 시작된 뒤에만 시간 계산
            if (isPlayAnim)
            {
                elapsedTime += Time.deltaTime;
            }

            // 만약 다 불러들였다면 다음 신으로 장면 전환
            if (op.progress >= 0.9f)
            {
                // The switch waits for the sign-in callback only on first play; later launches do
                // not wait for it.
                if (!SettingMgr.GetFirstPlay() || logicCallBackCheck)
                {
                    // Elapsed time only counts once the loading animation has started, so it shows
                    // for at least 2 seconds after the video ends.
                    if(elapsedTime >= ANIM_TIME)
                        op.allowSceneActivation = true;
                }
            }
            
            yield return null;
        }
    }
}
