/// <summary>
/// Gives the base task a parameterless RequestTournamentEnter, typed with
/// ErrorRequestTournamentEnter.
/// </summary>
public class TaskTournamentEnter : TaskRequest<RequestTournamentEnter, ErrorRequestTournamentEnter>
{
	public TaskTournamentEnter() : base(new RequestTournamentEnter())
	{
	}
}
