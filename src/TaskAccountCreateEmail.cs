/// <summary>
/// Passes email and password unchanged into a new RequestAccountCreateEmail for the base task.
/// </summary>
public class TaskAccountCreateEmail : TaskRequest<RequestAccountCreateEmail, ErrorRequestAccountCreateEmail>
{
	public TaskAccountCreateEmail(string email, string password) : base(new RequestAccountCreateEmail(email, password))
	{
	}
}
