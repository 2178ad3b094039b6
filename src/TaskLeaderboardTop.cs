/// <summary>
/// Forwards leaderboard and nb into a new RequestLeaderboardTop for the base task.
/// </summary>
public class TaskLeaderboardTop : TaskRequest<RequestLeaderboardTop, ErrorRequestLeaderboardTop>
{
	public TaskLeaderboardTop(string leaderboard, int nb) : base(new RequestLeaderboardTop(leaderboard, nb))
	{
	}
}
