/// <summary>
/// Gives the base task a parameterless RequestAppConfig, typed with ErrorRequestAppConfig.
/// </summary>
public class TaskAppConfig : TaskRequest<RequestAppConfig, ErrorRequestAppConfig>
{
	public TaskAppConfig() : base(new RequestAppConfig())
	{
	}
}
