/// <summary>
/// Holds the server's app settings. Until the app config arrives (or if it fails) the defaults of
/// AppSettings apply; isReady tells when the request has ended either way.
/// </summary>
public class SettingsManager : Singleton<SettingsManager>
{
	public AppSettings appSettings = new AppSettings ();
	public bool isReady = false;

	public void Start()
	{
		TaskAppConfig task = new TaskAppConfig ();
		task.onTaskSucceeded += (Task sender) => 
		{
			appSettings = task.request.appSettings;
			isReady = true;
		};
		task.onTaskFailed += (Task sender, Error error) => 
		{
			isReady = true;
		};
		task.execute ();
	}
}
