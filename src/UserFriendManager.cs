using System.Collections.Generic;

public class UserFriendManager : Singleton<UserFriendManager>
{
	/// <summary>
	/// The friends from the last fetch; empty while logged out.
	/// </summary>
	public List<User> friends = new List<User> ();

	public TaskAccountFriendGet getFriends()
	{
		TaskAccountFriendGet task = new TaskAccountFriendGet ();
		task.onTaskSucceeded += (Task sender) => 
		{
			friends = task.request.friends;
		};
		task.execute ();

		return task;
	}

	public bool IsInFriendList(string nickname)
	{
		foreach (User friend in friends)
			if (friend.getNickname () == nickname)
				return true;

		return false;
	}

	/// <summary>
	/// The list is fetched again once the server has added the friend.
	/// </summary>
	public TaskAccountFriendAdd add(string userId)
	{
		TaskAccountFriendAdd task = new TaskAccountFriendAdd (userId);
		task.onTaskSucceeded += (Task sender) => getFriends ();
		task.execute ();

		return task;
	}

	public TaskAccountFriendRemove remove(string userId)
	{
		TaskAccountFriendRemove task = new TaskAccountFriendRemove (userId);
		task.onTaskSucceeded += (Task sender) => getFriends ();
		task.execute ();

		return task;
	}
}
