/// <summary>
/// account/refresh: reads the signed-in user again.
/// </summary>
public class RequestAccountRefresh : RequestQuiz<Game>
{
	public RequestAccountRefresh() : base("account/refresh")
	{
	}
}
