public class UserCurrencyManager : Singleton<UserCurrencyManager>
{
	/// <summary>
	/// The returned user is not stored here: the cheese popup stores it after its reward animation.
	/// </summary>
	public TaskAccountCamembertUse useCamembert()
	{
		TaskAccountCamembertUse task = new TaskAccountCamembertUse ();
		task.execute ();

		return task;
	}
}
