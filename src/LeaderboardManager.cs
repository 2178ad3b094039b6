public class LeaderboardManager : Singleton<LeaderboardManager>
{
	public const string LEADERBOARD_ALL = "all";
	public const string LEADERBOARD_WEEKLY = "weekly";

	/// <summary>
	/// The first nb rankings of the leaderboard.
	/// </summary>
	public TaskLeaderboardTop top(string leaderboard, int nb)
	{
		TaskLeaderboardTop task = new TaskLeaderboardTop (leaderboard , nb);
		task.execute ();

		return task;
	}

	/// <summary>
	/// The player's ranking with nb rankings on each side of it.
	/// </summary>
	public TaskLeaderboardRange range(string leaderboard, int nb)
	{
		TaskLeaderboardRange task = new TaskLeaderboardRange (leaderboard , nb);
		task.execute ();

		return task;
	}
}
