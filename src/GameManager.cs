/*
 * Holds the player's current versus game and the list of categories, and wraps each game request
 * in a task whose success handler stores the game and user the server sent back. Within this class
 * currentGame changes only through setCurrentGame or on logout, and each change raises
 * onUpdateCurrentGame with a flag: false when storing a game the caller passed in, true after a
 * task has finished. Categories load in Awake, while the logout subscription is made in Start and
 * removed in OnDestroy. Each request method starts its task at once and returns it so callers can
 * attach their own handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager: Singleton<GameManager>
{
    public Game currentGame;
	public Category categoryBonus;
	public List<Category> categories = new List<Category> ();

	public event System.Action<bool> onUpdateCurrentGame;
	public event System.Action onAnswerQuestions;

	public override void Awake ()
	{
		base.Awake ();

		categories = CategoryData.getCategories ();
		categoryBonus = CategoryData.getCategoryBonus ();
	} 

	public void Start ()
	{
		// Subscribed in Start rather than Awake so AuthManager's own Awake has run; logging out
		// clears currentGame.
		AuthManager.Instance.onAuthLogout += onAuthLogout;
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();

		// A NullReferenceException while unsubscribing is swallowed so this object can still be
		// destroyed when AuthManager.Instance or its event is gone.
		try
		{
			AuthManager.Instance.onAuthLogout -= onAuthLogout;
		}
		catch (NullReferenceException) {}
	}

	void onAuthLogout ()
	{
		currentGame = null;
	}

	public void setCurrentGame(Game game , bool updated)
	{
		currentGame = game;

		if (onUpdateCurrentGame != null)
			onUpdateCurrentGame (updated);
    }

    public void versus(Game game)
	{
		setCurrentGame (game , false);

		// Screens open only when it is this player's turn; otherwise the game is stored and
		// nothing else happens.
		if (currentGame.getUserState(UserManager.myId()) != GameConfig.GAME_USER_STATE.YOUR_TURN)
			return;

		// A game with one round opens the versus screen; a game with, say, three rounds opens the
		// category picker in NORMAL mode, sliding in from the right.
		if (game.rounds.Count == 1)
			UIManager.Instance.goTo(UIManager.UIMENU.UIVERSUS);
		else
		{
			UIControllerCategories.currentMode = UIControllerCategories.MODE.NORMAL;
			UIManager.Instance.goTo (UIManager.UIMENU.UICATEGORIES , UIManager.DIRECTION.RIGHT);
		}
	}

	/// <summary>
	/// Linear search by id; when no category matches it returns a new empty Category instead of
	/// null, so callers never get null.
	/// </summary>
	public Category getCategory(int id)
	{
		foreach(Category category in categories)
			if (category.getId () == id )
				return category;

		return new Category ();
	}

	public TaskGameGet refreshCurrentGame()
	{
		// Returns null with no current game, so callers must check before attaching handlers.
		if (currentGame == null)
			return null;

		TaskGameGet task = new TaskGameGet (UserManager.Instance.currentUser , currentGame);
		task.onTaskSucceeded += (Task sender) =>
		{
			// The refreshed game is the first game in the task's result.
			setCurrentGame (task.getFirstGame () , true);
		};
		task.execute (); 

		return task;
	}

	public TaskGameNewGame newGame(string opponentID = "")
	{
		TaskGameNewGame task = new TaskGameNewGame (opponentID);
		task.onTaskSucceeded += (Task sender) => 
		{
			// Game and user are stored before the analytics, music and banner calls, so those run
			// with the new match already current.
			setCurrentGame (task.request.game , true);
			UserManager.Instance.setCurrentUser (task.request.user);
            Analytics.Instance.GameplayEvent("StartRandomMatch", 1);

            BgSound.Instance.OnMatchPressPlay();
            UISubHeader.Instance.ChanceBgBanner(UISubHeader.BgBannerStatus.None);

        };
		task.execute ();

		return task;
	}

	public TaskGameDefyAccept defyAccept(string gameID)
	{
		TaskGameDefyAccept task = new TaskGameDefyAccept (gameID);
		task.onTaskSucceeded += (Task sender) => 
		{
			// UserManager is told about the accepted game before the user and current game are
			// replaced with the server's copies.
			UserManager.Instance.defyAccept (task.request.game);
			UserManager.Instance.setCurrentUser (task.request.user);
			setCurrentGame (task.request.game , true);
		};
		task.execute ();

		return task;
	}

	public TaskGameDefyDecline defyDecline(string gameID)
	{
		TaskGameDefyDecline task = new TaskGameDefyDecline (gameID);
		task.onTaskSucceeded += (Task sender) => 
		{
			// Only UserManager hears about the decline; currentGame is left as it was.
			UserManager.Instance.defyDecline (task.gameID);
		};
		task.execute ();

		return task;
	}

	public TaskGameSelectFavoriteCategory selectFavoriteCategory(int idFavoriteCategory)
	{
		// Uses currentGame's id, so a current game must be set before this is called.
		TaskGameSelectFavoriteCategory task = new TaskGameSelectFavoriteCategory (currentGame.getId() , idFavoriteCategory);
		task.onTaskSucceeded += (Task sender) => 
		{
			setCurrentGame (task.request.game , true);
			UserManager.Instance.setCurrentUser (task.request.user);
		};
		task.onTaskFailed += (Task sender, Error error) => 
		{
			// On failure the same game is stored again with the true flag, so listeners redraw
			// from the unchanged game.
			setCurrentGame (currentGame , true);
		};
		task.execute ();

		return task;
	}

	public TaskGameAnswerQuestions answerQuestions(Dictionary<int,int> answers , int jokerGamblingIdQuestion)
	{
		TaskGameAnswerQuestions task = new TaskGameAnswerQuestions (currentGame.getId() , answers , jokerGamblingIdQuestion);
		task.onTaskSucceeded += (Task sender) => 
		{
			setCurrentGame (task.request.game , true);
			UserManager.Instance.setCurrentUser (task.request.user);
			// onAnswerQuestions fires only after the new game and user are stored, so handlers see
			// the updated state.
			if (onAnswerQuestions != null)
				onAnswerQuestions ();
		};
		task.onTaskFailed += (Task sender, Error error) => 
		{
			setCurrentGame (currentGame , true);
		};
		task.execute ();
		return task;
	}

	public TaskGameFinish finishGame(Game game)
	{
		// The passed game is made current first because the task is built from currentGame's id.
		setCurrentGame (game, false);
		TaskGameFinish task = new TaskGameFinish (currentGame.getId());
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
			setCurrentGame (task.request.game , true);
		};
		task.execute ();

        // Music and banner switch right after the request starts, not when it succeeds, so they
        // change even if the request fails.
        BgSound.Instance.OnMatchEnd();
        UISubHeader.Instance.ChanceBgBanner(UISubHeader.BgBannerStatus.Banner1);

        return task;
	}

	public TaskGameGiveUp giveUpGame(Game game)
	{
		// Takes the id from the passed game, not currentGame; on success the returned game becomes
		// current.
		TaskGameGiveUp task = new TaskGameGiveUp (game.getId());
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
			setCurrentGame (task.request.game , true);
		};
		task.execute ();

		return task;
	}
}
