/// <summary>
/// Forwards nickname unchanged into a new RequestAccountSearchNickname for the base task.
/// </summary>
public class TaskAccountSearchNickname : TaskRequest<RequestAccountSearchNickname, ErrorRequestAccountSearchNickname>
{
	public TaskAccountSearchNickname(string nickname) : base(new RequestAccountSearchNickname(nickname))
	{
	}
}
