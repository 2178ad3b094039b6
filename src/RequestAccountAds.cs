/// <summary>
/// account/ads: collects the reward for a watched video ad.
/// </summary>
public class RequestAccountAds : RequestQuiz<Game>
{
	public RequestAccountAds() : base("account/ads")
	{
	}
}
