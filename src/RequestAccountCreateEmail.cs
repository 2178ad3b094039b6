/// <summary>
/// account/create/email: creates an account; the reply holds the user and its cognito identity.
/// </summary>
public class RequestAccountCreateEmail : RequestQuiz<Game>
{
	public RequestAccountCreateEmail(string email, string password) : base("account/create/email", false)
	{
		addField("email", email);
		addField("password", password);
	}
}
