using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoSingleton<SceneMgr>
{
    // The list scene the current map was opened from.
    private string _prevSceneName = "Page1";

    private void Awake()
    {
        if (!InstanceCheck()) return;
    }

    public void LoadPage1Scene(bool isFade = false)
    {
        if (isFade)
            StartCoroutine(FadeLoadScene("Page1"));
        else
            SceneManager.LoadScene("Page1");
    }

    private IEnumerator FadeLoadScene(string sceneName)
    {
        yield return StartCoroutine(FadeMgr.Instance.FadeInOut(1f, true));
        SceneManager.LoadScene(sceneName);
    }

    public void LoadPage2Scene()
    {
        SceneManager.LoadScene("Page2");
    }

    public void LoadPageItemScene()
    {
        SceneManager.LoadScene("PageItem");
    }

    public void LoadPageItem2Scene()
    {
        SceneManager.LoadScene("PageItem2");
    }

    public void LoadPageStoryScene()
    {
        SceneManager.LoadScene("PageStory");
    }

    public void LoadPageEpliogueScene()
    {
        SceneManager.LoadScene("PageEpliogue");
    }

    public void LoadPlayScene()
    {
        _prevSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Play");
    }

    public void LoadRePlayScene()
    {
        SceneManager.LoadScene("Play");
    }

    public void LoadCompleteScene()
    {
        SceneManager.LoadScene("Complete");
    }

    public void LoadPrevScene()
    {
        SceneManager.LoadScene(_prevSceneName);
    }

    public void LoadHowToScene()
    {
        _prevSceneName = "Page1";
        SceneManager.LoadScene("HowTo");
    }

    public void LoadIntroScene()
    {
        SceneManager.LoadScene("Intro");
    }
}
