/*
 * Replays the "MainButton" state from its start on layer 0 at random 2 to 4 second intervals, for
 * as long as the object stays active.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RandomAnimationPlay : MonoBehaviour
{
	private Animator _animator;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
		StartCoroutine(RandomPlay());
	}

	private IEnumerator RandomPlay()
	{
		yield return new WaitForSeconds(Random.Range(2.0f, 4.0f));
		_animator.Play("MainButton", 0, 0.0f);
		// Each run starts a fresh coroutine instead of looping, and the current one ends right
		// after.
		StartCoroutine(RandomPlay());
	}
}
