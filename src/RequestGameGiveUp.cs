/// <summary>
/// game/giveup: gives up the game.
/// </summary>
public class RequestGameGiveUp : RequestQuiz<Game>
{
	public RequestGameGiveUp(string gameId) : base("game/giveup")
	{
		addField("game_id", gameId);
	}
}
