/// <summary>
/// Passes email and password unchanged into a new RequestAccountLoginEmail for the base task.
/// </summary>
public class TaskAccountLoginEmail : TaskRequest<RequestAccountLoginEmail, ErrorRequestAccountLoginEmail>
{
	public TaskAccountLoginEmail(string email, string password) : base(new RequestAccountLoginEmail(email, password))
	{
	}
}
