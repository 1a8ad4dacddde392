/*
 * Shows one object of Pages at a time, with the page number equal to its array index, and
 * remembers the current page in PlayerPrefs under a caller-given key. Init must run first: it sets
 * the key and page limit, restores the stored page, and subscribes to the required Swipe
 * component, where a left swipe advances and a right swipe goes back.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Swipe))]
public class PageController : MonoBehaviour
{
	public int CurPage { get; private set; }

	public GameObject[] Pages;

	public Action<int> OnChangePage;

	int _maxPage;

	string _key;

	public void Init(string key, int maxPage)
	{
		_maxPage = maxPage;
		_key = key;
		// Defaults to page 0 when nothing is stored under the key yet.
		ChangePage(PlayerPrefs.GetInt(_key, 0));

		Swipe swipe = GetComponent<Swipe>();
		swipe.OnLeftSwipe += NextPage;
		swipe.OnRightSwipe += PrevPage;
	}

	void ChangePage(int page)
	{
		CurPage = page;
		PlayerPrefs.SetInt(_key, page);
		for (int idx = 0; idx < Pages.Length; idx++)
		{
			if (CurPage == idx)
			{
				Pages[idx].SetActive(true);
			}
			else
			{
				Pages[idx].SetActive(false);
			}
		}

		if (OnChangePage != null)
		{
			OnChangePage(CurPage);
		}
	}

	public void NextPage()
	{
		if (CurPage == _maxPage - 1)
		{
			return;
		}
		ChangePage(++CurPage);

		MonoSingleton<SoundMgr>.Instance.PlayEfx("story_page_change");
	}

	public void PrevPage()
	{
		if (CurPage == 0)
		{
			return;
		}
		ChangePage(--CurPage);

		MonoSingleton<SoundMgr>.Instance.PlayEfx("story_page_change");
	}
}
