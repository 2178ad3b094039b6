/// <summary>
/// game/defy/accept: accepts the challenge of this game.
/// </summary>
public class RequestGameDefyAccept : RequestQuiz<Game>
{
	public RequestGameDefyAccept(string gameId) : base("game/defy/accept")
	{
		addField("game_id", gameId);
	}
}
