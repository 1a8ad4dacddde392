/*
 * Keeps an Image blinking. It starts transparent when enabled. Each pass waits a random 0.5 to 2
 * seconds, then fades over 0.5 seconds, first up to alpha 1, then down to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RandomFade : MonoBehaviour
{
    const float MIN_WAIT_TIME = 0.5f;
    const float MAX_WAIT_TIME = 2f;

    private Image _image;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    private void OnEnable()
    {
        _image.SetAlpha(0);

        StartCoroutine(Fade(false));
    }


    private IEnumerator Fade(bool isFadeIn)
    {
        yield return new WaitForSeconds(Random.Range(MIN_WAIT_TIME, MAX_WAIT_TIME));

        float elapsedTime = 0;
        float fadeTime = 0.5f;

        float startAlpha = 0;
        float endAlpha = 0;
        if (isFadeIn) startAlpha = 1;
        else endAlpha = 1;

        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;

            _image.SetAlpha(Mathf.Lerp(startAlpha, endAlpha, elapsedTime / fadeTime));

            yield return null;
        }

        _image.SetAlpha(endAlpha);

        // Each pass starts the next one with the opposite direction, so the loop lasts until the
        // coroutine stops, as it does when the object is disabled.
        StartCoroutine(Fade(!isFadeIn));
    }
}
