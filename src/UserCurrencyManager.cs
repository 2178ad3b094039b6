public class UserCurrencyManager : Singleton<UserCurrencyManager>
{
	/// Camembert pieces that make a full one, which the server turns into its reward.
	public const int CAMEMBERT_FULL = 6;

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
