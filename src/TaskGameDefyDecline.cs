public class TaskGameDefyDecline : TaskRequest<RequestGameDefyDecline, ErrorRequestGameDefyDecline>
{
	/// <summary>
	/// The declined game, which the caller drops from its list on success.
	/// </summary>
	public string gameID;

	public TaskGameDefyDecline(string _gameID) : base(new RequestGameDefyDecline(_gameID))
	{
		gameID = _gameID;
	}
}
