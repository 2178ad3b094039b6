/// <summary>
/// account/joker/use: spends one joker.
/// </summary>
public class RequestAccountJokerUse : RequestQuiz<Game>
{
	public RequestAccountJokerUse() : base("account/joker/use")
	{
	}
}
