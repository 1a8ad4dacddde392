/*
 * Plays the intro effects as the user scrolls. Each action in the list fires once the scrollbar
 * value falls to or below its matching threshold in startFadeValue. A scroll hint appears after
 * five seconds unless DisableScrollDown ran first, and the skip button is hidden on first play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Picross;

public class IntroAnimationController : MonoBehaviour {
    [SerializeField] private Animator animator;
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private FadeImage[] fadeImages;
    [SerializeField] private float[] startFadeValue;

    [SerializeField] private GameObject leavesPaticle;
    [SerializeField] private GameObject leavesPaticle2;

    [SerializeField] private GameObject skipButton;
    [SerializeField] private GameObject scrollDownPlease;

    private List<System.Action> _animations = new List<System.Action>();
    /// <summary>
    /// Update starts scanning at this index, and firing an action moves the index past it.
    /// </summary>
    private int unStartIndex = 0;

    private bool scrollDown;
    private void Awake() {
        InitAnimation();

        if(MonoSingleton<SettingMgr>.Instance.IsFirstPlay) {
            skipButton.SetActive(false);
        }

        // Invoke looks the method up by its string name, so renaming EnableScrollDown would
        // silently stop the hint.
        Invoke("EnableScrollDown", 5f);
    }

    private void Update() {
        for(int i = unStartIndex; i < _animations.Count; i++) {
            // startFadeValue is matched to _animations by index and needs at least as many
            // entries.
            if(startFadeValue[i] >= scrollbar.value) {
                _animations[i]();
                unStartIndex = i + 1;
            }
        }
    }

    private void InitAnimation() {
        _animations.Add(() => {
            fadeImages[0].StartFade(3f);
        });

        _animations.Add(() => {
            fadeImages[1].StartFade(3f);
        });

        _animations.Add(() => {
            fadeImages[2].StartFade(3f);
        });

        _animations.Add(() => {
            fadeImages[3].StartFade(3f);
            leavesPaticle.SetActive(true);
        });

        _animations.Add(() => {
            fadeImages[4].StartFade(3f);
            leavesPaticle2.SetActive(true);
            animator.Play("NoteAni", 1);
        });
    }

    private void EnableScrollDown() {
        if(scrollDown) {
            return;
        }
        scrollDownPlease.SetActive(true);
    }

    /// <summary>
    /// Setting scrollDown makes this and any later EnableScrollDown call do nothing.
    /// </summary>
    public void DisableScrollDown() {
        if(scrollDown) {
            return;
        }
        scrollDownPlease.SetActive(false);
        scrollDown = true;
    }
}
