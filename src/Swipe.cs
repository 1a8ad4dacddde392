/*
 * Detects horizontal swipes from the mouse positions at press and release and raises OnLeftSwipe
 * or OnRightSwipe.
 */
using System;
using UnityEngine;

public class Swipe : MonoBehaviour
{
	public Action OnLeftSwipe;
	public Action OnRightSwipe;
	Vector2 startPos;
	float minimalVariation = 100f;

	void Awake()
	{
		// Sets the threshold to a sixth of the screen width using integer division: 1080 px gives
		// 180.
		minimalVariation = Screen.width / 6;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			startPos = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			CheckSwipe();
		}
	}

	void CheckSwipe()
	{
		float variation = Input.mousePosition.x - startPos.x;
		if (Mathf.Abs(variation) < minimalVariation)
		{
			return;
		}
		if (variation < 0)
		{
			if (OnLeftSwipe != null)
			{
				OnLeftSwipe();
			}
		}
		else
		{
			if (OnRightSwipe != null)
			{
				OnRightSwipe();
			}
		}
	}
}
