using System;
using System.Collections;
using UnityEngine;

public class MakerEffect : MonoBehaviour
{
    [SerializeField] private GameObject _effect;

    public IEnumerator Play(Transform target, float time, Action onEnd)
    {
        _effect.transform.position = target.position;
        _effect.SetActive(true);
        yield return new WaitForSeconds(time);
        _effect.SetActive(false);
        onEnd();
    }
}
