/// <summary>
/// Gives the base a new RequestTournamentEndFinish, typed with ErrorRequestTournamentEndFinish.
/// </summary>
public class TaskTournamentGameEndFinish : TaskRequest<RequestTournamentEndFinish, ErrorRequestTournamentEndFinish>
{
	public TaskTournamentGameEndFinish() : base(new RequestTournamentEndFinish())
	{
	}
}
