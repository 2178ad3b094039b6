/// <summary>
/// Hands the base task a fresh RequestAccountCamembertUse; errors use
/// ErrorRequestAccountCamembertUse.
/// </summary>
public class TaskAccountCamembertUse : TaskRequest<RequestAccountCamembertUse, ErrorRequestAccountCamembertUse>
{
	public TaskAccountCamembertUse() : base(new RequestAccountCamembertUse())
	{
	}
}
