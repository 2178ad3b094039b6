/// <summary>
/// Forwards gameId into a new RequestGameFinish, typed with ErrorRequestGameFinish.
/// </summary>
public class TaskGameFinish : TaskRequest<RequestGameFinish, ErrorRequestGameFinish>
{
	public TaskGameFinish(string gameId) : base(new RequestGameFinish(gameId))
	{
	}
}
