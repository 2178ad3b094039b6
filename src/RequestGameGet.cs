/// <summary>
/// game/get: with a game_id, that game; without, all the player's games and received challenges.
/// The reply lists them under "games" either way.
/// </summary>
public class RequestGameGet : RequestQuiz<Game>
{
	public RequestGameGet(Game game) : base("game/get")
	{
		if (game != null)
			addField("game_id", game.getId());
	}
}
