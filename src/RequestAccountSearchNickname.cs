/// <summary>
/// account/search/nickname: finds the player with this nickname; the reply's user is the player found.
/// </summary>
public class RequestAccountSearchNickname : RequestQuiz<Game>
{
	public RequestAccountSearchNickname(string nickname) : base("account/search/nickname")
	{
		addField("nickname", nickname);
	}
}
