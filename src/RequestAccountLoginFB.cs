/// <summary>
/// account/login/fb: signs in with a Facebook account; the reply holds the user and its cognito identity.
/// </summary>
public class RequestAccountLoginFB : RequestQuiz<Game>
{
	public RequestAccountLoginFB(string facebookId, string tokenFb) : base("account/login/fb", false)
	{
		addField("facebook_id", facebookId);
		addField("token_fb", tokenFb);
	}
}
