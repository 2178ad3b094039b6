/// <summary>
/// Forwards gameId into a new RequestGameGiveUp, typed with ErrorRequestGameGiveUp.
/// </summary>
public class TaskGameGiveUp : TaskRequest<RequestGameGiveUp, ErrorRequestGameGiveUp>
{
	public TaskGameGiveUp(string gameId) : base(new RequestGameGiveUp(gameId))
	{
	}
}
