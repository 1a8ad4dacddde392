/*
 * Fades the attached Image from transparent to opaque over one second by default, or over a given
 * time, using a coroutine. StartFade launches the coroutine and StopFade cuts it short. Both a
 * finished fade and a stopped fade leave alpha at full, and IsFading is true only while a fade
 * runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FadeImage : MonoBehaviour
{
    private const float FadeTime = 1;

    public bool IsFading { get; private set; }

    private Image _image;

    private IEnumerator fadeCoroutine;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    private IEnumerator Fade(float fadeTime = FadeTime)
    {
        IsFading = true;
        float elapsedTime = 0f;
        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;
            // Alpha follows elapsed time over total time, so 0.5 s of a 1 s fade gives 0.5.
            // Mathf.Lerp clamps any last-frame overshoot to 1.
            _image.SetAlpha(Mathf.Lerp(0, 1, elapsedTime / fadeTime));
            yield return null;
        }

        _image.SetAlpha(1);
        IsFading = false;
    }

    public void StartFade()
    {
        fadeCoroutine = Fade();
        StartCoroutine(fadeCoroutine);
    }

    public void StartFade(float fadeTime)
    {
        fadeCoroutine = Fade(fadeTime);
        StartCoroutine(fadeCoroutine);
    }

    public void StopFade()
    {
        if (!IsFading)
            return;

        StopCoroutine(fadeCoroutine);
        _image.SetAlpha(1);
        IsFading = false;
    }
}
