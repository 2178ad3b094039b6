/// <summary>
/// Forwards leaderboard and nb into a new RequestLeaderboardRange for the base task.
/// </summary>
public class TaskLeaderboardRange : TaskRequest<RequestLeaderboardRange, ErrorRequestLeaderboardRange>
{
	public TaskLeaderboardRange(string leaderboard, int nb) : base(new RequestLeaderboardRange(leaderboard, nb))
	{
	}
}
