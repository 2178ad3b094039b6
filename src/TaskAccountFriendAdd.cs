/// <summary>
/// Passes userId unchanged into a new RequestAccountFriendAdd for the base task.
/// </summary>
public class TaskAccountFriendAdd : TaskRequest<RequestAccountFriendAdd, ErrorRequestAccountFriendAdd>
{
	public TaskAccountFriendAdd(string userId) : base(new RequestAccountFriendAdd(userId))
	{
	}
}
