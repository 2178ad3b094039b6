/// <summary>
/// game/finish: closes a finished game; the reply holds the game, the user and the reward.
/// </summary>
public class RequestGameFinish : RequestQuiz<Game>
{
	public RequestGameFinish(string gameId) : base("game/finish")
	{
		addField("game_id", gameId);
	}
}
