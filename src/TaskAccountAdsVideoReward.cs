/// <summary>
/// Builds its base task from a new RequestAccountAds, with ErrorRequestAccountAds errors.
/// </summary>
public class TaskAccountAdsVideoReward : TaskRequest<RequestAccountAds, ErrorRequestAccountAds>
{
	public TaskAccountAdsVideoReward() : base(new RequestAccountAds())
	{
	}
}
