/// <summary>
/// Reads one game, or all of the player's games when game is null. The player is the one the
/// request's identity names, so user is not sent.
/// </summary>
public class TaskGameGet : TaskRequest<RequestGameGet, ErrorRequestGameGet>
{
	public TaskGameGet(User user, Game game) : base(new RequestGameGet(game))
	{
	}

	/// <summary>
	/// The first game of the reply, or null when there is none.
	/// </summary>
	public Game getFirstGame()
	{
		return request.games.Count > 0 ? request.games[0] : null;
	}
}
