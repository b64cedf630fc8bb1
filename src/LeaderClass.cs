/// <summary>
/// Static class exposing a single public string constant, achievement_welcome.
/// </summary>
static public class LeaderClass
{
	public const string achievement_welcome = "YOUR_ACHIEVEMENT_ID";
	
}
