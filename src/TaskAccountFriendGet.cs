/// <summary>
/// Gives the base task a parameterless RequestAccountFriendGet, typed with
/// ErrorRequestAccountFriendGet.
/// </summary>
public class TaskAccountFriendGet : TaskRequest<RequestAccountFriendGet, ErrorRequestAccountFriendGet>
{
	public TaskAccountFriendGet() : base(new RequestAccountFriendGet())
	{
	}
}
