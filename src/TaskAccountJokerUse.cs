/// <summary>
/// Gives the base task a parameterless RequestAccountJokerUse, typed with
/// ErrorRequestAccountJokerUse.
/// </summary>
public class TaskAccountJokerUse : TaskRequest<RequestAccountJokerUse, ErrorRequestAccountJokerUse>
{
	public TaskAccountJokerUse() : base(new RequestAccountJokerUse())
	{
	}
}
