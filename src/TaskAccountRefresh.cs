/// <summary>
/// Gives the base task a parameterless RequestAccountRefresh, typed with
/// ErrorRequestAccountRefresh.
/// </summary>
public class TaskAccountRefresh : TaskRequest<RequestAccountRefresh, ErrorRequestAccountRefresh>
{
	public TaskAccountRefresh() : base(new RequestAccountRefresh())
	{
	}
}
