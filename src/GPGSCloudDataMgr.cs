using System;
using System.Collections;
using GooglePlayGames;

public class GPGSCloudDataMgr : Singleton<GPGSCloudDataMgr>
{
	private GPGSCloudDataMgr() { }

	public IEnumerator LoadFromCloudRoutin(Action<byte[]> onLoaded)
	{
		bool isLoaded = false;
		byte[] data = null;
		PlayGamesPlatform.ReadSavedGame(bytes =>
		{
			data = bytes;
			isLoaded = true;
		});

		while (!isLoaded)
		{
			yield return null;
		}

		onLoaded(data);
	}

	public void SaveToCloud(byte[] bytes)
	{
		PlayGamesPlatform.WriteSavedGame(bytes);
	}
}
