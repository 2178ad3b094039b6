/// <summary>
/// game/defy/decline: turns down the challenge of this game.
/// </summary>
public class RequestGameDefyDecline : RequestQuiz<Game>
{
	public RequestGameDefyDecline(string gameId) : base("game/defy/decline")
	{
		addField("game_id", gameId);
	}
}
