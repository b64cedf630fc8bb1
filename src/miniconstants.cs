/// <summary>
/// Static class exposing a single public string constant, leaderboard_mini_football_game.
/// </summary>
static public class miniconstants
{
	public const string leaderboard_mini_football_game = "YOUR_LEADERBOARD_ID";
	
}
