/// <summary>
/// Holds achievement identifier strings as compile-time constants, one per achievement, each named
/// by a descriptive phrase prefixed achievement_. There are twenty entries. Because they are const,
/// their values are copied into each caller at compile time, so changing one means rebuilding the
/// code that refers to it.
/// </summary>
public static class GPGSIds {
	public const string achievement_i_added_an_interior = "<ACHIEVEMENT_ID_01>";
	public const string achievement_i_have_another_cute_cat_picture_frame = "<ACHIEVEMENT_ID_02>";
	public const string achievement_i_sat_on_the_fluffy_sofa = "<ACHIEVEMENT_ID_03>";
	public const string achievement_i_have_bright_lighting = "<ACHIEVEMENT_ID_04>";
	public const string achievement_i_hung_a_cute_cat_picture_frame = "<ACHIEVEMENT_ID_05>";
	public const string achievement_jay_came_to_hana = "<ACHIEVEMENT_ID_06>";
	public const string achievement_i_brought_another_book = "<ACHIEVEMENT_ID_07>";
	public const string achievement_the_cat_came_to_play = "<ACHIEVEMENT_ID_08>";
	public const string achievement_the_grass_was_grown_outside_the_cafe = "<ACHIEVEMENT_ID_09>";
	public const string achievement_i_put_the_pots = "<ACHIEVEMENT_ID_10>";
	public const string achievement_i_wrote_funny_phrases = "<ACHIEVEMENT_ID_11>";
	public const string achievement_i_brought_a_pretty_bowl = "<ACHIEVEMENT_ID_12>";
	public const string achievement_the_sun_came_into_the_cafe = "<ACHIEVEMENT_ID_13>";
	public const string achievement_i_got_someone_elses_drink = "<ACHIEVEMENT_ID_14>";
	public const string achievement_i_brought_two_forks = "<ACHIEVEMENT_ID_15>";
	public const string achievement_i_received_a_beautiful_flower_pot = "<ACHIEVEMENT_ID_16>";
	public const string achievement_eat_a_sweet_cake = "<ACHIEVEMENT_ID_17>";
	public const string achievement_there_are_two_lights = "<ACHIEVEMENT_ID_18>";
	public const string achievement_i_read_interesting_books = "<ACHIEVEMENT_ID_19>";
	public const string achievement_jay_and_hana_are_facing_each_other = "<ACHIEVEMENT_ID_20>";
}
