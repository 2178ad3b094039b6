/// <summary>
/// Forwards facebookId and tokenFb into a new RequestAccountLoginFB for the base task.
/// </summary>
public class TaskAccountLoginFB : TaskRequest<RequestAccountLoginFB, ErrorRequestAccountLoginFB>
{
	public TaskAccountLoginFB(string facebookId, string tokenFb) : base(new RequestAccountLoginFB(facebookId, tokenFb))
	{
	}
}
