/// <summary>
/// leaderboard/range: reads the rankings from nb places above the player to nb places below.
/// </summary>
public class RequestLeaderboardRange : RequestQuiz<Game>
{
	public RequestLeaderboardRange(string leaderboard, int nb) : base("leaderboard/range")
	{
		addField("leaderboard", leaderboard);
		addField("nb", nb.ToString());
	}
}
