/*
 * Plays the mode switch animation on the required Animator. It starts at the one-hand end when
 * that setting is on, and when the mode flips it plays the opposite clip from the matching point.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class HandModeChanger : MonoBehaviour
{
    private Animator _animator;

    bool isOneHandMode;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        Init();
    }

    private void Init()
    {
        if(MonoSingleton<SettingMgr>.Instance.UseOneHandMode)
        {
            // Normalized time 1 jumps straight to the clip's end, so the one-hand pose shows
            // without playing.
            _animator.Play("ModeChanger", 0, 1);
            isOneHandMode = true;
        }
    }

    public void ChangeMode(bool value)
    {
        if(isOneHandMode == value)
        {
            return;
        }

        isOneHandMode = value;
        string animName = isOneHandMode ? "ModeChanger" : "RewindModeChanger";
        // The clips mirror each other, so a switch mid-play starts the other clip at 1 minus the
        // progress: 0.3 through becomes 0.7. A finished clip (1 or more) starts the other clip
        // from 0.
        float curTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

        if(curTime>=1)
        {
            curTime = 0;
        }
        else
        {
            curTime = 1 - curTime;
        }

        _animator.Play(animName, 0, curTime);
    }
}
