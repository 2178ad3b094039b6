public class UserJokerManager : Singleton<UserJokerManager>
{
	/// <summary>
	/// Spends one joker on the server; the returned user carries the new joker count and gold.
	/// </summary>
	public TaskAccountJokerUse use()
	{
		TaskAccountJokerUse task = new TaskAccountJokerUse ();
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
		};
		task.execute ();

		return task;
	}
}
