using System;
using GooglePlayGames;

public class GPGSMgr : Singleton<GPGSMgr>
{
	private static readonly string[] ACHIEVEMENTS =
	{
		GPGSIds.achievement_i_added_an_interior,
		GPGSIds.achievement_i_have_another_cute_cat_picture_frame,
		GPGSIds.achievement_i_sat_on_the_fluffy_sofa,
		GPGSIds.achievement_i_have_bright_lighting,
		GPGSIds.achievement_i_hung_a_cute_cat_picture_frame,
		GPGSIds.achievement_jay_came_to_hana,
		GPGSIds.achievement_i_brought_another_book,
		GPGSIds.achievement_the_cat_came_to_play,
		GPGSIds.achievement_the_grass_was_grown_outside_the_cafe,
		GPGSIds.achievement_i_put_the_pots,
		GPGSIds.achievement_i_wrote_funny_phrases,
		GPGSIds.achievement_i_brought_a_pretty_bowl,
		GPGSIds.achievement_the_sun_came_into_the_cafe,
		GPGSIds.achievement_i_got_someone_elses_drink,
		GPGSIds.achievement_i_brought_two_forks,
		GPGSIds.achievement_i_received_a_beautiful_flower_pot,
		GPGSIds.achievement_eat_a_sweet_cake,
		GPGSIds.achievement_there_are_two_lights,
		GPGSIds.achievement_i_read_interesting_books,
		GPGSIds.achievement_jay_and_hana_are_facing_each_other
	};

	public bool IsAuthenticated => PlayGamesPlatform.IsAuthenticated;

	private GPGSMgr() { }

	public void SignIn(Action<bool> callback)
	{
		PlayGamesPlatform.Authenticate(callback);
	}

	public void ShowAchievementUI()
	{
		PlayGamesPlatform.ShowAchievementsUI();
	}

	public static void UnlockAchievement(int stage)
	{
		if (Instance.IsAuthenticated)
		{
			PlayGamesPlatform.UnlockAchievement(ACHIEVEMENTS[stage]);
		}
	}
}
