/*
 * Runs the intro's page sequence. Awake starts the garden music, fades its volume in only when
 * background music is enabled, and hides the settings button. Next(0) to Next(2) fade the screen
 * and swap pages[n] for pages[n + 1]. Next(3) fades the music out and loads the how-to scene on
 * first play, otherwise page 1. Any other value does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Picross;

public class IntroButtonController : MonoBehaviour {
    [SerializeField] private GameObject[] pages;
    private void Awake() {
        SoundMgr.Instance.PlayBgm("english-garden");

        if(SettingMgr.Instance.UseBgm) {
            SoundMgr.Instance.FadeBgmVolume(true, 2f);
        }

        SettingMgr.Instance.ButtonSetActive(false);
    }

    IEnumerator FirstNext() {
        // yield return on the nested coroutine waits until the fade coroutine finishes before the
        // pages swap.
        yield return StartCoroutine(FadeMgr.Instance.FadeInOut(1f, true));
        pages[0].SetActive(false);
        pages[1].SetActive(true);
    }

    IEnumerator SecondNext() {
        yield return StartCoroutine(FadeMgr.Instance.FadeInOut(1f, true));
        pages[1].SetActive(false);
        pages[2].SetActive(true);
    }

    IEnumerator ThirdNext() {
        yield return StartCoroutine(FadeMgr.Instance.FadeInOut(1f, true));
        pages[2].SetActive(false);
        pages[3].SetActive(true);
    }

    void LastNext() {
        if(SettingMgr.Instance.UseBgm) {
            SoundMgr.Instance.FadeBgmVolume(false, 0.5f);
        }
        //첫 시작이냐
        if(SettingMgr.Instance.IsFirstPlay) {
            SceneMgr.Instance.LoadHowToScene();

        }
        else {
            SceneMgr.Instance.LoadPage1Scene(true);
        }
    }

    /// <summary>
    /// Called with a page number, and reads pages up to index 3.
    /// </summary>
    public void Next(int value) {
        if(value == 0) {
            StartCoroutine(FirstNext());
        }
        else if(value == 1) {
            StartCoroutine(SecondNext());
        }
        else if(value == 2) {
            StartCoroutine(ThirdNext());
        }
        else if(value == 3) {
            LastNext();
        }
    }
}
