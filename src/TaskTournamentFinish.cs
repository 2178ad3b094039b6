/// <summary>
/// Gives the base task a parameterless RequestTournamentFinish, typed with
/// ErrorRequestTournamentFinish.
/// </summary>
public class TaskTournamentFinish : TaskRequest<RequestTournamentFinish, ErrorRequestTournamentFinish>
{
	public TaskTournamentFinish() : base(new RequestTournamentFinish())
	{
	}
}
