/// <summary>
/// Forwards gameId into a new RequestGameDefyAccept, typed with ErrorRequestGameDefyAccept.
/// </summary>
public class TaskGameDefyAccept : TaskRequest<RequestGameDefyAccept, ErrorRequestGameDefyAccept>
{
	public TaskGameDefyAccept(string gameId) : base(new RequestGameDefyAccept(gameId))
	{
	}
}
