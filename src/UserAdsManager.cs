using System;

public class UserAdsManager : Singleton<UserAdsManager>
{
	public event Action onRewardVideoWatched;

	/// <summary>
	/// Claims the gold for a watched video. The returned user is stored before onRewardVideoWatched
	/// is raised, so listeners see the new gold and the new wait before the next video.
	/// </summary>
	public TaskAccountAdsVideoReward videoReward()
	{
		TaskAccountAdsVideoReward task = new TaskAccountAdsVideoReward ();
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);

			if (onRewardVideoWatched != null)
				onRewardVideoWatched ();
		};
		task.execute ();

		return task;
	}
}
