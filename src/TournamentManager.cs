/*
 * Tracks the current tournament game and works out the player's tournament state from the
 * tournament data on UserManager's current user. Each request method builds a tournament task and
 * attaches a success handler that stores the returned user, and for game steps also the returned
 * game through setCurrentGame, which raises onUpdateCurrentGame. The method then starts the task
 * and returns it. Rounds and state are read live from the current user, so they reflect the latest
 * setCurrentUser call without any cache here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentManager: Singleton<TournamentManager>
{
	public TournamentGame currentGame;

	public event System.Action onUpdateCurrentGame;

	public void setCurrentGame(TournamentGame game)
	{
		currentGame = game;

		if (onUpdateCurrentGame != null)
			onUpdateCurrentGame ();
	}
	public List<TournamentGameUser> getPreviousGames()
	{
		return UserManager.Instance.currentUser.tournaments.tournament.previousRounds;
	}

	public TournamentGameUser getCurrentGame()
	{
		return UserManager.Instance.currentUser.tournaments.tournament.currentRound;
	}

	public GameConfig.TOURNAMENT_USER_STATE getState()
	{
		UserTournaments userTournament = UserManager.Instance.currentUser.tournaments;
		// Checks run in a fixed order and the first match wins: no lives left, or the score has
		// reached the highest unlocked round, ends the tournament before any other state is
		// considered.
		if (userTournament.tournament.getLife() == 0)
			return GameConfig.TOURNAMENT_USER_STATE.FINISH;

		// For example, with the highest unlocked round at 5 and a score of 5 this returns FINISH;
		// with a score of 3 it goes on to the next checks.
		if (userTournament.getRoundMaxUnlocked () == userTournament.tournament.getScore ())
			return GameConfig.TOURNAMENT_USER_STATE.FINISH;

		// A category id of 0 means the current round has no category yet, so the player must pick
		// one.
		if (userTournament.tournament.currentRound.getCategoryId () == 0)
			return GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY;

		// With no current game, or one where canPlay is false for this player, the player waits;
		// otherwise VIEW_RESULT is returned.
		if (currentGame == null || !currentGame.canPlay(UserManager.myId ()))
			return GameConfig.TOURNAMENT_USER_STATE.WAITING;

		return GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT;
	}

	public TaskTournamentEnter enter()
	{
		TaskTournamentEnter task = new TaskTournamentEnter ();
		task.onTaskSucceeded += (Task sender) => 
		{
			// Entering replaces only the user; currentGame is not touched.
			UserManager.Instance.setCurrentUser (task.request.user);
		};
		task.execute ();

		return task;
	}

	public TaskTournamentGameStartSelectFavoriteCategory selectFavoriteCategory(int idFavoriteCategory)
	{
		TaskTournamentGameStartSelectFavoriteCategory task = new TaskTournamentGameStartSelectFavoriteCategory (idFavoriteCategory);
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
			// The user is stored before the game, so onUpdateCurrentGame listeners see the updated
			// user.
			setCurrentGame(task.request.game);
		};
		task.execute ();

		return task;
	}

	public TaskTournamentGamePlayAnswerQuestions answerQuestions(Dictionary<int,int> answers , int jokerGamblingIdQuestion)
	{
		TaskTournamentGamePlayAnswerQuestions task = new TaskTournamentGamePlayAnswerQuestions (answers , jokerGamblingIdQuestion);
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
			setCurrentGame(task.request.game);
		};
		task.execute ();
		return task;
	}
		
	public TaskTournamentGameEndFinish finishGame()
	{
		TaskTournamentGameEndFinish task = new TaskTournamentGameEndFinish ();
		task.onTaskSucceeded += (Task sender) => 
		{
			UserManager.Instance.setCurrentUser (task.request.user);
			setCurrentGame(task.request.game);
		};
		task.execute ();

		return task;
	}

	public TaskTournamentFinish finish()
	{
		TaskTournamentFinish task = new TaskTournamentFinish ();
		task.onTaskSucceeded += (Task sender) => 
		{
			// Finishing the tournament replaces only the user and leaves currentGame as it was.
			UserManager.Instance.setCurrentUser (task.request.user);
		};
		task.execute ();

		return task;
	}
}
