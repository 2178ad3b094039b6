/// <summary>
/// Gives the base a new RequestAccountPushLogout; its error type is ErrorRequestAccountPush.
/// </summary>
public class TaskAccountPushLogout : TaskRequest<RequestAccountPushLogout, ErrorRequestAccountPush>
{
	public TaskAccountPushLogout() : base(new RequestAccountPushLogout())
	{
	}
}
