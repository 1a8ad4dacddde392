/*
 * Shows and hides one popup panel and records open popups on a stack shared by all instances, so
 * CloseTopPopUp closes the most recently opened one. IsOpen makes repeated open or close calls do
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Event = System.Action;

public class PopUp : MonoBehaviour
{
	public event Event closeEvent;

	[SerializeField] GameObject _popUp;
	static Stack<PopUp> popUpStack = new Stack<PopUp>();

	public bool IsOpen { get; set; }

	void Awake()
	{
		_popUp.SetActive(false);
	}

	public void OpenPopUp()
	{
		if (IsOpen)
		{
			return;
		}

		_popUp.SetActive(true);

		PushPopUp();

		IsOpen = true;
	}

	public void ClosePopUp(bool sound = true)
	{
		if (!IsOpen)
		{
			return;
		}

		PopPopUp();

		IsOpen = false;

		if (closeEvent != null)
		{
			closeEvent();
		}

		if (sound)
		{
			MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
		}
	}

	void OnDestroy()
	{
		// A popup destroyed while open closes silently, so the stack drops it, except while the
		// app is closing.
		if (IsOpen && !MonoSingleton<SoundMgr>.AppIsClosing)
		{
			ClosePopUp(false);
		}
	}

	void PushPopUp()
	{
		_popUp.SetActive(true);
		popUpStack.Push(this);
	}

	void PopPopUp()
	{
		_popUp.SetActive(false);
		// Pops whatever is on top, not necessarily this popup, so popups need to close in reverse
		// order of opening.
		popUpStack.Pop();
	}

	public static bool IsOpenPopUp()
	{
		return popUpStack.Count > 0;
	}

	public static void CloseTopPopUp()
	{
		popUpStack.Peek().ClosePopUp();
	}
}
