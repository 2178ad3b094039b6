/// <summary>
/// leaderboard/top: reads the first nb rankings of a leaderboard.
/// </summary>
public class RequestLeaderboardTop : RequestQuiz<Game>
{
	public RequestLeaderboardTop(string leaderboard, int nb) : base("leaderboard/top")
	{
		addField("leaderboard", leaderboard);
		addField("nb", nb.ToString());
	}
}
