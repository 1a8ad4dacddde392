/*
 * Drives an on/off switch whose knob _target slides along local X between offXPos and onXPos.
 * Toggle and SetIsOn change the state, call OnChange at once, then start Move unless a slide is
 * already running. Move steps the knob toward _destXPos each frame, and OnEndMove snaps it to the
 * end. SetInteractable blocks changes and dims the child images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OnOffToggle : MonoBehaviour
{
    private const float moveSpeed = 300f;
    private const float INTERACTABLE_ALPHA = 1f;
    private const float NON_INTERACTABLE_ALPHA = 0.4f;

    [SerializeField] float onXPos;
    [SerializeField] float offXPos;
    [SerializeField] Transform _target;
    /// <summary>
    /// Move reads this every frame, so a change mid-slide redirects the running coroutine instead
    /// of starting a second one.
    /// </summary>
    float _destXPos;
    
    bool _isOn;    
    bool _isMoving;

    Image[] _childImages;
    bool isInteractable = true;

    public Action<bool> OnChange { get; set; }

    public bool IsOn
    {
        get
        {
            return _isOn;
        }
    }

    /// <summary>
    /// Sets the state and snaps the knob without calling OnChange or animating.
    /// </summary>
    public void Init(bool isOn)
    {
        _isOn = isOn;
        
        _target.SetLocalPositionX(_isOn ? onXPos : offXPos);
    }


    /// <summary>
    /// Snaps the knob to the current state's end and clears _isMoving, so a later change can start
    /// a new slide.
    /// </summary>
    private void OnDisable()
    {
        OnEndMove();
    }

    public void Toggle()
    {
        if(!isInteractable)
        {
            return;
        }


        _isOn = !_isOn;
        _destXPos = _isOn ? onXPos: offXPos;

        if (OnChange != null)
        {
            OnChange(_isOn);
        }

        if (!_isMoving)
        {
            StartCoroutine(Move());
        }

        SoundMgr.Instance.PlayEfx("on_off_slide");
    }

    public void SetIsOn(bool isOn)
    {
        if (!isInteractable) { return; }

        // An unchanged value fires no callback and starts no slide.
        if (_isOn == isOn) { return; }

        _isOn = isOn;
        _destXPos = _isOn ? onXPos : offXPos;

        if (OnChange != null)
        {
            OnChange(_isOn);
        }

        if (!_isMoving)
        {
            StartCoroutine(Move());
        }
    }

    IEnumerator Move()
    {
        _isMoving = true;

        while (true)
        {
            // For example, at 60 fps Time.deltaTime is about 0.0167, so the knob moves about 5
            // units per frame.
            var moveDelta = moveSpeed * Time.deltaTime;

            var diff = Mathf.Abs(_destXPos - _target.localPosition.x);

            // Once the gap fits within one frame's step, the loop ends and OnEndMove places the
            // knob exactly, so it never overshoots.
            if (diff > moveDelta)
            {
                int sign = _destXPos >= _target.localPosition.x ? 1 : -1;
                _target.SetLocalPositionX(_target.localPosition.x + sign * moveDelta);
            }
            else
            {
                break;
            }

            yield return null;
        }

        OnEndMove();
    }

    void OnEndMove()
    {
        _target.SetLocalPositionX(_isOn ? onXPos : offXPos);
        _isMoving = false;
    }

    public void SetInteractable(bool interactable)
    {
        if(isInteractable == interactable)
        {
            return;
        }

        isInteractable = interactable;

        // Child images are collected only on the first call, so images added later keep their
        // alpha.
        if(_childImages == null)
        {
            _childImages = GetComponentsInChildren<Image>();
        }

        float alpha = interactable ? INTERACTABLE_ALPHA : NON_INTERACTABLE_ALPHA;

        for(int i = 0; i < _childImages.Length; i++)
        {
            _childImages[i].SetAlpha(alpha);
        }
    }
}
