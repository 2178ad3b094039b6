/// <summary>
/// tournament/finish: ends the tournament; the reply holds the user and the reward.
/// </summary>
public class RequestTournamentFinish : RequestQuiz<TournamentGame>
{
	public RequestTournamentFinish() : base("tournament/finish")
	{
	}
}
