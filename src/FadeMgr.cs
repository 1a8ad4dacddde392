using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeMgr : MonoSingleton<FadeMgr>
{
    // Full-screen cover, inactive when not fading.
    [SerializeField] private Image _fadeImage;

    private void Awake()
    {
        InstanceCheck();
    }

    /// <summary>
    /// Ends when the screen is fully covered; with fadeOut the cover then fades away by itself.
    /// </summary>
    public IEnumerator FadeInOut(float fadeTime, bool fadeOut)
    {
        // A fade-out still running would uncover the screen during this fade.
        StopAllCoroutines();
        _fadeImage.gameObject.SetActive(true);
        yield return StartCoroutine(Fade(0f, 1f, fadeTime / 2));
        if (fadeOut)
        {
            StartCoroutine(Fade(1f, 0f, fadeTime / 2));
        }
    }

    private IEnumerator Fade(float startAlpha, float endAlpha, float fadeTime)
    {
        float elapsedTime = 0f;
        while (elapsedTime < fadeTime)
        {
            _fadeImage.SetAlpha(Mathf.Lerp(startAlpha, endAlpha, elapsedTime / fadeTime));
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        _fadeImage.SetAlpha(endAlpha);
        if (endAlpha == 0f)
        {
            _fadeImage.gameObject.SetActive(false);
        }
    }
}
