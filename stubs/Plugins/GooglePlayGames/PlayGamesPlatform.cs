// Stand-in for the Google Play Games plug-in: a local player signs in at once; achievements and the saved game are files under persistentDataPath.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public const string ACHIEVEMENTS_FILE = "achievements.txt";
		public const string SAVED_GAME_FILE = "cloud_save.bin";

		public static bool IsAuthenticated { get; private set; }
		public static int AchievementsUIShowCount { get; private set; }

		static string AchievementsPath => Path.Combine(Application.persistentDataPath, ACHIEVEMENTS_FILE);
		static string SavedGamePath => Path.Combine(Application.persistentDataPath, SAVED_GAME_FILE);

		public static void Authenticate(Action<bool> callback)
		{
			IsAuthenticated = true;
			callback(true);
		}

		public static void UnlockAchievement(string id)
		{
			if (File.Exists(AchievementsPath) && File.ReadAllLines(AchievementsPath).Contains(id)) return;
			File.AppendAllLines(AchievementsPath, new[] { id });
		}

		public static void ShowAchievementsUI()
		{
			AchievementsUIShowCount++;
		}

		public static void ReadSavedGame(Action<byte[]> callback)
		{
			callback(File.Exists(SavedGamePath) ? File.ReadAllBytes(SavedGamePath) : null);
		}

		public static void WriteSavedGame(byte[] bytes)
		{
			File.WriteAllBytes(SavedGamePath, bytes);
		}
	}
}
