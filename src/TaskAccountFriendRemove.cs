/// <summary>
/// Passes userId unchanged into a new RequestAccountFriendRemove for the base task.
/// </summary>
public class TaskAccountFriendRemove : TaskRequest<RequestAccountFriendRemove, ErrorRequestAccountFriendRemove>
{
	public TaskAccountFriendRemove(string userId) : base(new RequestAccountFriendRemove(userId))
	{
	}
}
