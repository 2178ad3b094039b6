/// <summary>
/// app/config: reads the app settings ("app_config"); sent before sign-in, so without identity.
/// </summary>
public class RequestAppConfig : RequestQuiz<Game>
{
	public RequestAppConfig() : base("app/config", false)
	{
	}
}
