/// <summary>
/// tournament/end/finish: closes the current tournament round.
/// </summary>
public class RequestTournamentEndFinish : RequestQuiz<TournamentGame>
{
	public RequestTournamentEndFinish() : base("tournament/end/finish")
	{
	}
}
