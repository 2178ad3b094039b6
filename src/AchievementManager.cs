/// <summary>
/// Starts the achievement library and unlocks, on the platform, each achievement the server reports
/// as finished for the current user.
/// </summary>
public class AchievementManager : Singleton<AchievementManager>
{
	public bool isReady = false;

	public void Start()
	{
		AchievementLibrary.Instance.onEngineReady += onEngineReady;
		UserManager.Instance.onUpdateUser += onUpdateUser;
		AchievementLibrary.Instance.init ();
	}

	void onEngineReady()
	{
		isReady = true;
		AchievementLibrary.Instance.checkAchievements ();
	}

	void onUpdateUser()
	{
		foreach (UserAchievement achievement in UserManager.Instance.currentUser.achievements.achievements)
			if (achievement.isFinish ())
				unlock (achievement);
	}

	/// <summary>
	/// An achievement whose class is not in AchievementConfig is ignored; the library skips ids
	/// already unlocked.
	/// </summary>
	public void unlock(UserAchievement achievement)
	{
		AchievementObject config = AchievementConfig.getAchievement (achievement.getClass ());
		if (config != null)
			AchievementLibrary.Instance.unlock (config);
	}
}
