/// <summary>
/// Forwards opponentId into a new RequestGameNew; errors come as ErrorRequestGameNew.
/// </summary>
public class TaskGameNewGame : TaskRequest<RequestGameNew, ErrorRequestGameNew>
{
	public TaskGameNewGame(string opponentId) : base(new RequestGameNew(opponentId))
	{
	}
}
