/// <summary>
/// account/login/email: signs in by email; the reply holds the user and its cognito identity.
/// </summary>
public class RequestAccountLoginEmail : RequestQuiz<Game>
{
	public RequestAccountLoginEmail(string email, string password) : base("account/login/email", false)
	{
		addField("email", email);
		addField("password", password);
	}
}
