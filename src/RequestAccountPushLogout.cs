/// <summary>
/// account/push/logout: stops push notifications to this device on sign-out.
/// </summary>
public class RequestAccountPushLogout : RequestQuiz<Game>
{
	public RequestAccountPushLogout() : base("account/push/logout")
	{
	}
}
