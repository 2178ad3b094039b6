using System.Collections.Generic;
using GameConfig;
using Xunit;

/// Game, GameRound and UserStats rules on matches played through the server stand-in's calls; each
/// model is built from the server's reply as the player who asked sees it (UserManager.currentUser).
[Collection("Engine")]
public class ModelTests
{
	Play play;

	/// The game as that player sees it; that player becomes the current user.
	Game see(Dictionary<string, string> who, string id)
	{
		Dictionary<string, object> data = play.call("game/get", who, "game_id", id);
		Singleton<UserManager>.Instance.currentUser = DataObject.create<User>((Dictionary<string, object>)data["user"]);
		return DataObject.create<Game>((Dictionary<string, object>)data["game"]);
	}

	/// Plays the last round: picks the first category offered, then answers all right or all wrong,
	/// with the gambling joker on the first question if asked.
	void answer(Dictionary<string, string> who, string id, bool right, bool joker = false)
	{
		GameRound round = see(who, id).getLastRound();
		play.call("game/select/favorite/category", who, "game_id", id, "favorite_category_id", round.getAvailableCategories()[0].ToString());
		List<string> fields = new List<string> { "game_id", id, "joker_gambling", joker ? round.questions[0].getId().ToString() : "0" };
		foreach (GameRoundQuestion question in round.questions)
		{
			int good = question.getQuestion().getInt("right_answer");
			fields.Add("answers[" + question.getId() + "]");
			fields.Add((right ? good : good % 4 + 1).ToString());
		}
		play.call("game/answer/questions", who, fields.ToArray());
	}

	static string id(Dictionary<string, object> data)
	{
		return (string)((Dictionary<string, object>)data["game"])["id"];
	}

	/// The server's result for that player (game/finish), checked against the model's state; the
	/// player's statistics then count the match as the model reads it.
	UserStats finish(Dictionary<string, string> who, string gameId, GAME_USER_STATE expected)
	{
		Game game = see(who, gameId);
		Assert.Equal(expected, game.getUserState(UserManager.myId()));
		Assert.True(game.canHaveReward(UserManager.myId()));
		Dictionary<string, object> data = play.call("game/finish", who, "game_id", gameId);
		Assert.Equal(expected, DataObject.create<UserReward>((Dictionary<string, object>)data["reward"]).getVictoryState());
		Assert.True(DataObject.create<Game>((Dictionary<string, object>)data["game"]).hasBeenRewarded(UserManager.myId()));
		User user = DataObject.create<User>((Dictionary<string, object>)data["user"]);

		// Every question of every round the player played, by category, as the model judges it.
		Dictionary<int, int[]> counts = new Dictionary<int, int[]>();
		int me = game.myIndex();
		foreach (GameRound round in game.rounds)
			foreach (GameRoundQuestion question in round.hasUserPlayed(me) ? round.questions : new List<GameRoundQuestion>())
			{
				int category = question.getQuestion().getCategory().getId();
				if (!counts.ContainsKey(category))
					counts[category] = new int[2];
				counts[category][question.isRight(me) ? 0 : 1]++;
			}
		int right = 0, wrong = 0;
		foreach (KeyValuePair<int, int[]> pair in counts)
		{
			Assert.Equal(pair.Value[0], user.stats.getStatCategory(pair.Key).getNbQuestionsRight());
			Assert.Equal(pair.Value[1], user.stats.getStatCategory(pair.Key).getNbQuestionsWrong());
			right += pair.Value[0];
			wrong += pair.Value[1];
		}
		Assert.Equal(right, user.stats.getNbQuestionsRight());
		Assert.Equal(wrong, user.stats.getNbQuestionsWrong());
		return user.stats;
	}

	[Fact]
	public void RandomMatch_TurnsRoundScoresWinAndStats()
	{
		using (play = new Play())
		{
			Dictionary<string, string> ann = play.player("ann@example.com", "Ann"), bob = play.player("bob@example.com", "Bob");
			string gameId = id(play.call("game/new", ann, "opponent_id", ""));
			Game game = see(ann, gameId);
			Assert.Equal(GAME_STATE.CREATED, game.getState());
			Assert.Equal(GAME_USER_STATE.YOUR_TURN, game.getUserState(UserManager.myId()));
			Assert.Equal(gameId, id(play.call("game/new", bob, "opponent_id", "")));

			answer(ann, gameId, true, true);
			game = see(ann, gameId);
			Assert.Equal(1, game.myIndex());
			Assert.Equal(GAME_STATE.IN_PROGRESS, game.getState());
			Assert.Equal(GAME_USER_STATE.WAITING, game.getUserState(UserManager.myId()));
			Assert.Equal(GAME_ROUND_STATE.WAITING, game.getLastRound().getRoundState(1));
			Assert.Equal(GAME_ROUND_STATE.YOUR_TURN, game.getLastRound().getRoundState(2));
			game = see(bob, gameId);
			Assert.Equal(2, game.myIndex());
			Assert.Equal(GAME_USER_STATE.YOUR_TURN, game.getUserState(UserManager.myId()));

			// Round 1: all right with the joker (7 x GSR 1 + GSJG 1) against all wrong (GSW 0).
			answer(bob, gameId, false);
			game = see(bob, gameId);
			GameRound first = game.getRound(0);
			Assert.Equal(8, first.getScore(1));
			Assert.Equal(0, first.getScore(2));
			Assert.Equal(GAME_ROUND_STATE.WIN, first.getRoundState(1));
			Assert.Equal(GAME_ROUND_STATE.LOSE, first.getRoundState(2));
			Assert.True(first.isPerfect(1));
			Assert.False(first.isPerfect(2));
			Assert.Equal(1, game.getLastRoundIndex());
			Assert.Equal(1, game.getLastRound().index);
			Assert.Equal(GAME_ROUND_STATE.YOUR_TURN, game.getLastRound().getRoundState(2));
			Assert.Equal(1, game.getScore(1));
			Assert.False(game.isFinihed());

			// Round 2 drawn: no round won; round 3 gives Ann her second (GWNR 2).
			answer(ann, gameId, true);
			answer(bob, gameId, true);
			game = see(bob, gameId);
			Assert.Equal(GAME_ROUND_STATE.DRAW, game.getRound(1).getRoundState(2));
			Assert.Equal(1, game.getScore(1));
			Assert.Equal(0, game.getScore(2));
			answer(bob, gameId, false);
			answer(ann, gameId, true);

			UserStats annStats = finish(ann, gameId, GAME_USER_STATE.WIN);
			Assert.True(see(ann, gameId).hasWin(UserManager.myId()));
			UserStats bobStats = finish(bob, gameId, GAME_USER_STATE.LOSE);
			Assert.Equal(new[] { 1, 0, 2, 1, 0, 3 }, new[] { annStats.getNbGameWin(), annStats.getNbGameLose(), annStats.getNbRoundWin(), annStats.getNbRoundDraw(), annStats.getNbRoundLose(), annStats.getNbRoundLongestGame() });
			Assert.Equal(new[] { 0, 1, 1, 1, 1, 2 }, new[] { bobStats.getNbGameWin(), bobStats.getNbGameLose(), bobStats.getNbGameTotal(), bobStats.getNbRoundDraw(), bobStats.getNbGameFinished(), bobStats.getNbRoundLose() });
		}
	}

	[Fact]
	public void Challenge_GiveUpDecidesBeforeScores()
	{
		using (play = new Play())
		{
			Dictionary<string, string> ann = play.player("ann@example.com", "Ann"), bob = play.player("bob@example.com", "Bob");
			string bobId = (string)((Dictionary<string, object>)play.call("account/refresh", bob)["user"])["id"];
			string gameId = id(play.call("game/new", ann, "opponent_id", bobId));
			Game game = see(bob, gameId);
			Assert.Equal(GAME_TYPE.DEFY, game.getType());
			Assert.Equal(GAME_STATE.PENDING, game.getState());
			Assert.Equal(0, game.getIndexUser("nobody"));
			play.call("game/defy/accept", bob, "game_id", gameId);

			// Ann leads a round to none, then gives up: she loses all the same.
			answer(ann, gameId, true);
			answer(bob, gameId, false);
			Assert.Equal(1, see(ann, gameId).getScore(1));
			play.call("game/giveup", ann, "game_id", gameId);
			game = see(bob, gameId);
			Assert.True(game.isFinihed());
			Assert.True(game.hasGiveUp(game.user1.getId()));
			Assert.False(game.hasGiveUp(bobId));

			Assert.Equal(1, finish(bob, gameId, GAME_USER_STATE.WIN_GIVE_UP).getNbGameWin());
			UserStats annStats = finish(ann, gameId, GAME_USER_STATE.LOSE_GIVE_UP);
			Assert.False(see(ann, gameId).hasWin(UserManager.myId()));
			// A give-up counts as lost, yet not as a finished game.
			Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { annStats.getNbGameLose(), annStats.getNbGameTotal(), annStats.getNbGameFinished(), annStats.getNbRoundWin() });
		}
	}
}
