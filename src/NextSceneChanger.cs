/*
 * On start, sends first-time players to the intro scene and everyone else to Page1.
 */
using UnityEngine;

public class NextSceneChanger : MonoBehaviour
{
	void Start()
	{
		if (MonoSingleton<SettingMgr>.Instance.IsFirstPlay)
		{
			MonoSingleton<SceneMgr>.Instance.LoadIntroScene();
		}
		else
		{
			MonoSingleton<SceneMgr>.Instance.LoadPage1Scene();
		}
	}
}
