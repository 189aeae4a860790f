/// <summary>
/// Holds the identifier strings for three achievements and one leaderboard as compile-time
/// constants, so callers refer to them by name.
/// </summary>
public static class GPGSIds
{
	public const string achievement_universe_fighter = "ACHIEVEMENT_UNIVERSE_FIGHTER_ID";

	public const string achievement_astronaut = "ACHIEVEMENT_ASTRONAUT_ID";

	public const string leaderboard_highscore = "LEADERBOARD_HIGHSCORE_ID";

	public const string achievement_space_traveler = "ACHIEVEMENT_SPACE_TRAVELER_ID";
}
