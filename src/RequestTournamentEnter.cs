/// <summary>
/// tournament/enter: enters the tournament.
/// </summary>
public class RequestTournamentEnter : RequestQuiz<TournamentGame>
{
	public RequestTournamentEnter() : base("tournament/enter")
	{
	}
}
