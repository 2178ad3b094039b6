/// <summary>
/// account/friend/get: reads the friend list ("friends").
/// </summary>
public class RequestAccountFriendGet : RequestQuiz<Game>
{
	public RequestAccountFriendGet() : base("account/friend/get")
	{
	}
}
