/// <summary>
/// account/friend/remove: removes the player with this id from the friend list.
/// </summary>
public class RequestAccountFriendRemove : RequestQuiz<Game>
{
	public RequestAccountFriendRemove(string userId) : base("account/friend/remove")
	{
		addField("user_id", userId);
	}
}
