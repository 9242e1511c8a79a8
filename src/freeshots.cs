/// <summary>
/// Holds the same leaderboard and achievement string constants as FreeShots3D under a lowercase
/// class name; the two classes share no code, so changing a value in one leaves the other
/// unchanged.
/// </summary>
public static class freeshots
{
	public const string leaderboard_wins = "YOUR_LEADERBOARD_WINS_ID";
	public const string leaderboard_arcade = "YOUR_LEADERBOARD_ARCADE_ID";
	public const string achievement_on_fire = "YOUR_ACHIEVEMENT_ON_FIRE_ID";
	public const string achievement_century = "YOUR_ACHIEVEMENT_CENTURY_ID";
	public const string achievement_dunkyard = "YOUR_ACHIEVEMENT_DUNKYARD_ID";
	public const string leaderboard_time_trail = "YOUR_LEADERBOARD_TIME_TRAIL_ID";
	public const string achievement_burning = "YOUR_ACHIEVEMENT_BURNING_ID";
	public const string achievement_double_ton = "YOUR_ACHIEVEMENT_DOUBLE_TON_ID";
}
