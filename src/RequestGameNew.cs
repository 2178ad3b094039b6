/// <summary>
/// game/new: starts a game against this opponent, or a random one when the id is empty.
/// </summary>
public class RequestGameNew : RequestQuiz<Game>
{
	public RequestGameNew(string opponentId) : base("game/new")
	{
		addField("opponent_id", opponentId);
	}
}
