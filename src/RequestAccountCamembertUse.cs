/// <summary>
/// account/camembert/use: spends a full camembert; the reply holds the reward and the user.
/// </summary>
public class RequestAccountCamembertUse : RequestQuiz<Game>
{
	public RequestAccountCamembertUse() : base("account/camembert/use")
	{
	}
}
