using System;
using System.Collections.Generic;

public class UserManager : Singleton<UserManager>
{
	/// <summary>
	/// Null while nobody is logged in.
	/// </summary>
	public User currentUser;
	public List<Game> currentGames = new List<Game> ();
	/// <summary>
	/// Challenges received and not answered yet; the challenger is user1.
	/// </summary>
	public List<Game> defiedGames = new List<Game> ();

	public event Action onUpdateUser;
	public event Action onUpdateGames;
	public event Action onUpdateDefiedGames;

	public void Start ()
	{
		GameManager.Instance.onUpdateCurrentGame += onUpdateCurrentGame;
	}

	/// <summary>
	/// A game a server reply updated replaces its copy in currentGames (a new one joins them), so
	/// the game list, which rebuilds from currentGames on such updates, shows it as it is now.
	/// </summary>
	void onUpdateCurrentGame (bool updated)
	{
		Game game = GameManager.Instance.currentGame;
		if (!updated || game == null || isDefied (game))
			return;
		currentGames.RemoveAll (g => g.getId () == game.getId ());
		currentGames.Add (game);
	}

	public static string myId()
	{
		return Instance.currentUser.getId ();
	}

	public void setCurrentUser(User user)
	{
		currentUser = user;

		if (onUpdateUser != null)
			onUpdateUser ();
	}

	/// <summary>
	/// Fetches all the player's games; on success they replace currentGames and defiedGames.
	/// </summary>
	public TaskGameGet getGames()
	{
		TaskGameGet task = new TaskGameGet (currentUser , null);
		task.onTaskSucceeded += (Task sender) => 
		{
			currentGames = new List<Game> ();
			defiedGames = new List<Game> ();
			foreach (Game game in task.request.games)
			{
				if (isDefied (game))
					defiedGames.Add (game);
				else
					currentGames.Add (game);
			}

			if (onUpdateGames != null)
				onUpdateGames ();
			if (onUpdateDefiedGames != null)
				onUpdateDefiedGames ();
		};
		task.execute ();

		return task;
	}

	/// <summary>
	/// A challenge stays PENDING until the challenged player (user2) accepts it.
	/// </summary>
	bool isDefied(Game game)
	{
		return game.getType () == GameConfig.GAME_TYPE.DEFY && game.getIndexUser (myId ()) == 2 && game.getState () == GameConfig.GAME_STATE.PENDING;
	}

	public TaskAccountSearchNickname searchWithNickname(string nickname)
	{
		TaskAccountSearchNickname task = new TaskAccountSearchNickname (nickname);
		task.execute ();

		return task;
	}

	/// <summary>
	/// Sends the changed account fields (e.g. "nickname", "password", "profile/language") and
	/// stores the returned user.
	/// </summary>
	public TaskAccountUpdate update(Dictionary<string,string> data)
	{
		TaskAccountUpdate task = new TaskAccountUpdate (data);
		task.onTaskSucceeded += (Task sender) => 
		{
			setCurrentUser (task.request.user);
		};
		task.execute ();

		return task;
	}

	/// <summary>
	/// Subscribed here first, so the user with its voucher is stored before the caller's handler
	/// reads it.
	/// </summary>
	public TaskAccountVoucher redeemVoucher()
	{
		TaskAccountVoucher task = new TaskAccountVoucher ();
		task.onTaskSucceeded += (Task sender) => 
		{
			setCurrentUser (task.request.user);
		};
		task.execute ();

		return task;
	}

	/// <summary>
	/// The accepted challenge moves from defiedGames to currentGames.
	/// </summary>
	public void defyAccept(Game game)
	{
		defiedGames.RemoveAll (g => g.getId () == game.getId ());
		currentGames.RemoveAll (g => g.getId () == game.getId ());
		currentGames.Add (game);

		if (onUpdateGames != null)
			onUpdateGames ();
		if (onUpdateDefiedGames != null)
			onUpdateDefiedGames ();
	}

	public void defyDecline(string gameId)
	{
		defiedGames.RemoveAll (g => g.getId () == gameId);

		if (onUpdateDefiedGames != null)
			onUpdateDefiedGames ();
	}
}
