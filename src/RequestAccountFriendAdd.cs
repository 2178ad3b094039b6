/// <summary>
/// account/friend/add: adds the player with this id to the friend list.
/// </summary>
public class RequestAccountFriendAdd : RequestQuiz<Game>
{
	public RequestAccountFriendAdd(string userId) : base("account/friend/add")
	{
		addField("user_id", userId);
	}
}
