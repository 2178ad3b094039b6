// Stand-in for the game's server: the tournament. Entering costs a ticket; each round is a game on
// three categories (the player's favourite first) against the server's bot, which answers as soon as
// the player has; losing a round costs a life; it ends with no life left or TOURNAMENT_ROUNDS rounds
// won, and finishing it pays gold for each round won.
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuizServer
{
	public partial class GameServer
	{
		/// <summary>
		/// Rounds to win (roundMaxUnlocked), lives at the start, gold per round won.
		/// </summary>
		const int TOURNAMENT_ROUNDS = 5;
		const int TOURNAMENT_LIVES = 3;
		const int TOURNAMENT_WIN_GOLD = 10;
		/// <summary>
		/// The bot's chance of answering a question right.
		/// </summary>
		const double BOT_SKILL = 0.6;

		/// <summary>
		/// TournamentGameSettings: round time, points for a right answer, a right gambling joker and a
		/// wrong answer, seconds a time joker adds.
		/// </summary>
		static readonly Dictionary<string, object> tournamentSettings = Tree.obj("GRT", 60, "GSR", 1, "GSJG", 1, "GSW", 0, "GJTS", 15);

		Account bot;

		void addTournamentRoutes()
		{
			bot = blankAccount("bot");
			bot.user["nickname"] = "Quizbot";
			routes["tournament/enter"] = enterTournament;
			routes["tournament/start/select/favorite/category"] = startTournamentRound;
			routes["tournament/play/answer/questions"] = answerTournamentRound;
			routes["tournament/end/finish"] = endTournamentRound;
			routes["tournament/finish"] = finishTournament;
		}

		/// <summary>
		/// UserTournament when not in a tournament (a negative score).
		/// </summary>
		static Dictionary<string, object> noTournament()
		{
			return Tree.obj("score", -1, "life", 0, "currentRound", new Dictionary<string, object>(), "previousRounds", new List<object>());
		}

		/// <summary>
		/// TournamentGameUser for a round not started yet: three categories to choose the favourite
		/// from.
		/// </summary>
		Dictionary<string, object> tournamentRound(int index)
		{
			return Tree.obj("index", index, "gameId", "", "categoryId", 0, "availableCategories", Tree.list(randomCategories()),
				"myScore", 0, "opponentScore", 0, "opponent", Tree.obj("nickname", "", "current", new List<object>()));
		}

		static Dictionary<string, object> tournamentOf(Account account)
		{
			return Tree.map(account.user, "tournaments/tournament");
		}

		/// <summary>
		/// The caller's tournament, which must still have lives and rounds to win.
		/// </summary>
		static Dictionary<string, object> runningTournament(Account account)
		{
			Dictionary<string, object> tournament = tournamentOf(account);
			if (Tree.number(tournament, "score") < 0)
				throw new Refusal("NOT_IN_TOURNAMENT");
			if (Tree.number(tournament, "life") == 0 || Tree.number(tournament, "score") >= Tree.number(account.user, "tournaments/roundMaxUnlocked"))
				throw new Refusal("TOURNAMENT_FINISHED");
			return tournament;
		}

		static Match currentTournamentGame(Account account, Dictionary<string, object> currentRound)
		{
			Match game = account.tournamentGames.Find(g => g.id == (string)currentRound["gameId"]);
			if (game == null)
				throw new Refusal("MISSING_GAME");
			return game;
		}

		Dictionary<string, object> tournamentReply(Account account, Match game)
		{
			return Tree.obj("user", userJson(account), "game", matchJson(game));
		}

		Dictionary<string, object> enterTournament(Call call)
		{
			Account me = call.me;
			if (Tree.number(tournamentOf(me), "score") < 0)
			{
				if (Tree.number(me.user, "currencies/ticket") < 1)
					throw new Refusal("NOT_ENOUGH_TICKET");
				Tree.add(me.user, "currencies/ticket", -1);
				me.counts["TOURNAMENT"] = me.counts.GetValueOrDefault("TOURNAMENT") + 1;
				me.tournamentGames.Clear();
				Tree.set(me.user, "tournaments/tournament", Tree.obj("score", 0, "life", TOURNAMENT_LIVES,
					"currentRound", tournamentRound(1), "previousRounds", new List<object>()));
			}
			return userReply(me);
		}

		/// <summary>
		/// Starts the current round on the chosen favourite and the two other offered categories:
		/// its game holds 3 questions of the favourite and 2 of each other one.
		/// </summary>
		Dictionary<string, object> startTournamentRound(Call call)
		{
			Account me = call.me;
			Dictionary<string, object> current = Tree.map(runningTournament(me), "currentRound");
			if ((string)current["gameId"] != "")
				return tournamentReply(me, currentTournamentGame(me, current));
			int favourite = call.number("favorite_category_id");
			if (favourite == 0)
				throw new Refusal("MISSING_FAVORITE_CATEGORY_ID");
			List<int> offered = ((List<object>)current["availableCategories"]).Select(Convert.ToInt32).ToList();
			if (!offered.Contains(favourite))
				throw new Refusal("CANT_SELECT_CATEGORIES");

			Match game = new Match { id = "tournament-" + (++matchCount), type = "TOURNAMENT", state = "IN_PROGRESS", accepted = true };
			game.players[0] = me;
			game.players[1] = bot;
			Round round = new Round { categories = offered.OrderBy(c => c == favourite ? 0 : 1).ToList(), favouriteChosen = true };
			fillQuestions(round, me.tournamentGames.SelectMany(g => g.last.questions).ToList());
			foreach (Seat seat in round.seats)
				seat.categories = round.categories;
			round.seats[0].state = "STARTED";
			round.seats[0].started = DateTime.Now;
			game.rounds.Add(round);
			me.tournamentGames.Add(game);

			current["gameId"] = game.id;
			current["categoryId"] = favourite;
			current["opponent"] = Tree.obj("nickname", bot.nickname, "current", Tree.get(bot.user, "avatar/current"));
			return tournamentReply(me, game);
		}

		/// <summary>
		/// Stores the player's answers; the bot plays the same questions at once, and the round's
		/// scores go to the current round (myScore, opponentScore).
		/// </summary>
		Dictionary<string, object> answerTournamentRound(Call call)
		{
			Account me = call.me;
			Dictionary<string, object> current = Tree.map(runningTournament(me), "currentRound");
			Match game = currentTournamentGame(me, current);
			Round round = game.last;
			if (round.played(0))
				throw new Refusal("USER_CANT_PLAY");

			storeAnswers(call, round, round.seats[0]);
			foreach (int question in round.questions)
			{
				int right = rightAnswer(question);
				round.seats[1].answers[question] = random.NextDouble() < BOT_SKILL ? right : 1 + (right + random.Next(3)) % 4;
			}
			round.seats[1].state = "FINISHED";
			current["myScore"] = roundScore(round, 0, tournamentSettings);
			current["opponentScore"] = roundScore(round, 1, tournamentSettings);
			return tournamentReply(me, game);
		}

		/// <summary>
		/// Closes the played round: a win adds to the score, a loss costs a life; it moves to the
		/// previous rounds and the next round is offered.
		/// </summary>
		Dictionary<string, object> endTournamentRound(Call call)
		{
			Account me = call.me;
			Dictionary<string, object> tournament = runningTournament(me);
			Dictionary<string, object> current = Tree.map(tournament, "currentRound");
			Match game = currentTournamentGame(me, current);
			if (!game.last.finished)
				throw new Refusal("GAME_NOT_FINISHED");

			game.state = "FINISHED";
			int difference = Tree.number(current, "myScore") - Tree.number(current, "opponentScore");
			if (difference > 0)
				Tree.add(tournament, "score", 1);
			else if (difference < 0)
				Tree.add(tournament, "life", -1);
			((List<object>)tournament["previousRounds"]).Add(current);
			tournament["currentRound"] = tournamentRound(Tree.number(current, "index") + 1);
			return tournamentReply(me, game);
		}

		/// <summary>
		/// Ends the tournament (over, or given up) and pays its reward once: gold for each round won.
		/// </summary>
		Dictionary<string, object> finishTournament(Call call)
		{
			Account me = call.me;
			int gold = Math.Max(0, Tree.number(tournamentOf(me), "score")) * TOURNAMENT_WIN_GOLD;
			Tree.add(me.user, "currencies/gold", gold);
			Tree.set(me.user, "tournaments/tournament", noTournament());
			me.tournamentGames.Clear();
			return Tree.obj("user", userJson(me), "reward", reward(gold, 0, 0, 0));
		}
	}
}
