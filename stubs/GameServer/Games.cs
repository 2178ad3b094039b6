// Stand-in for the game's server: matches (random and challenges), their rounds of 3 categories and
// 7 questions drawn from the question bank, answers, give-up, expiry and the end-of-match reward.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace QuizServer
{
	/// <summary>
	/// One player's side of a round.
	/// </summary>
	internal class Seat
	{
		/// <summary>
		/// "NONE", "STARTED" (favourite category chosen) or "FINISHED" (answers sent).
		/// </summary>
		public string state = "NONE";
		public DateTime started;
		/// <summary>
		/// Answer index (1 to 4) by question id.
		/// </summary>
		public readonly Dictionary<int, int> answers = new Dictionary<int, int>();
		/// <summary>
		/// The question the gambling joker was put on, 0 for none.
		/// </summary>
		public int jokerGambling;
		/// <summary>
		/// Tournament rounds: the player's three categories, favourite first.
		/// </summary>
		public List<int> categories = new List<int>();
	}

	internal class Round
	{
		/// <summary>
		/// The three categories offered, the favourite first once a player has chosen it.
		/// </summary>
		public List<int> categories;
		/// <summary>
		/// 3 questions of the first category, then 2 of each other one.
		/// </summary>
		public List<int> questions = new List<int>();
		public bool favouriteChosen;
		public DateTime started = DateTime.Now;
		public readonly Seat[] seats = { new Seat(), new Seat() };

		public bool played(int seat)
		{
			return seats[seat].state == "FINISHED";
		}

		public bool finished
		{
			get { return played(0) && played(1); }
		}
	}

	/// <summary>
	/// A match (or a tournament round's game). Seat 0 is user1, seat 1 is user2.
	/// </summary>
	internal class Match
	{
		public string id;
		/// <summary>
		/// "NORMAL" (random), "DEFY" (a challenge) or "TOURNAMENT".
		/// </summary>
		public string type;
		/// <summary>
		/// "CREATED" (random, waiting for a second player), "PENDING" (challenge not accepted yet),
		/// "IN_PROGRESS" or "FINISHED".
		/// </summary>
		public string state;
		public readonly Account[] players = new Account[2];
		public bool accepted;
		/// <summary>
		/// A challenge its opponent declined: gone for both.
		/// </summary>
		public bool removed;
		public bool expired;
		public readonly DateTime created = DateTime.Now;
		public readonly List<Round> rounds = new List<Round>();
		public readonly int[] giveUp = new int[2];
		public readonly bool[] collected = new bool[2];

		public int seatOf(Account account)
		{
			return players[0] == account ? 0 : players[1] == account ? 1 : -1;
		}

		public bool finished
		{
			get { return state == "FINISHED"; }
		}

		public Round last
		{
			get { return rounds[rounds.Count - 1]; }
		}
	}

	public partial class GameServer
	{
		static readonly int[] CATEGORIES = { 1, 2, 3, 4, 5, 6, 7 };

		/// <summary>
		/// GameSettings: GRGT seconds to play a round before the match is lost, GWNR rounds to win,
		/// GRT round time, GRBT bonus time, GSR/GSJG/GSW points for a right answer, a right gambling
		/// joker and a wrong answer, GJTS seconds a time joker adds.
		/// </summary>
		static readonly Dictionary<string, object> matchSettings = Tree.obj(
			"GRGT", 86400, "GWNR", 2, "GRT", 60, "GRBT", 5, "GSR", 1, "GSJG", 1, "GSW", 0, "GJTS", 15);

		/// <summary>
		/// Seconds allowed past the round time (plus a time joker) between choosing the favourite
		/// category and sending the answers: the screens before the first question.
		/// </summary>
		const int ANSWER_GRACE = 240;

		/// <summary>
		/// Gold for a match won and lost (the player who gave up gets none).
		/// </summary>
		const int WIN_GOLD = 10;
		const int LOSE_GOLD = 2;

		/// <summary>
		/// The bank: each question's "data" (id, type, right_answer, "&lt;lang&gt;.question",
		/// "&lt;lang&gt;.answer_N") by id, and its category.
		/// </summary>
		readonly Dictionary<int, Dictionary<string, object>> bank = new Dictionary<int, Dictionary<string, object>>();
		readonly Dictionary<int, int> categoryOf = new Dictionary<int, int>();
		readonly List<Match> matches = new List<Match>();
		int matchCount;

		void addGameRoutes()
		{
			routes["game/get"] = getGames;
			routes["game/new"] = newGame;
			routes["game/defy/accept"] = defyAccept;
			routes["game/defy/decline"] = defyDecline;
			routes["game/select/favorite/category"] = selectFavoriteCategory;
			routes["game/answer/questions"] = answerQuestions;
			routes["game/giveup"] = giveUp;
			routes["game/finish"] = finish;
		}

		void loadQuestions()
		{
			using (Stream stream = typeof(GameServer).Assembly.GetManifestResourceStream("questions.json"))
			using (JsonDocument document = JsonDocument.Parse(stream, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
			{
				foreach (object item in (List<object>)Tree.plain(document.RootElement))
				{
					Dictionary<string, object> data = (Dictionary<string, object>)item;
					int id = Convert.ToInt32(data["id"]);
					categoryOf[id] = Convert.ToInt32(data["category"]);
					data.Remove("category");
					data["type"] = "TEXT_4_ANSWERS";
					bank[id] = data;
				}
			}
		}

		int rightAnswer(int question)
		{
			return Convert.ToInt32(bank[question]["right_answer"]);
		}

		List<T> shuffled<T>(IEnumerable<T> items)
		{
			return items.OrderBy(item => random.Next()).ToList();
		}

		List<int> randomCategories()
		{
			return shuffled(CATEGORIES).Take(3).ToList();
		}

		/// <summary>
		/// Draws the round's questions: 3 of its first category, 2 of each other one, not used before
		/// in the match (used) while the category has enough left.
		/// </summary>
		void fillQuestions(Round round, ICollection<int> used)
		{
			round.questions = new List<int>();
			for (int i = 0; i < round.categories.Count; i++)
			{
				List<int> pool = bank.Keys.Where(q => categoryOf[q] == round.categories[i]).ToList();
				int count = i == 0 ? 3 : 2;
				if (pool.Count(q => !used.Contains(q)) >= count)
					pool.RemoveAll(used.Contains);
				round.questions.AddRange(shuffled(pool).Take(count));
			}
		}

		Round newRound(IEnumerable<Round> before)
		{
			Round round = new Round { categories = randomCategories() };
			fillQuestions(round, before.SelectMany(r => r.questions).ToList());
			return round;
		}

		/// <summary>
		/// Points of a seat in a round: GSR for a right answer (plus GSJG with the gambling joker on
		/// it), GSW for a wrong or missing one.
		/// </summary>
		int roundScore(Round round, int seat, Dictionary<string, object> settings)
		{
			int score = 0;
			foreach (int question in round.questions)
			{
				if (isRight(round, seat, question))
					score += Tree.number(settings, "GSR") + (round.seats[seat].jokerGambling == question ? Tree.number(settings, "GSJG") : 0);
				else
					score += Tree.number(settings, "GSW");
			}
			return score;
		}

		bool isRight(Round round, int seat, int question)
		{
			int answer;
			return round.seats[seat].answers.TryGetValue(question, out answer) && answer == rightAnswer(question);
		}

		int roundsWon(Match match, int seat)
		{
			return match.rounds.Count(r => r.finished && roundScore(r, seat, matchSettings) > roundScore(r, 1 - seat, matchSettings));
		}

		/// <summary>
		/// A seat's result once the match is over, as Game.getUserState reads it.
		/// </summary>
		string outcome(Match match, int seat)
		{
			if (match.giveUp[seat] != 0)
				return "LOSE_GIVE_UP";
			if (match.giveUp[1 - seat] != 0)
				return "WIN_GIVE_UP";
			return roundsWon(match, seat) >= Tree.number(matchSettings, "GWNR") ? "WIN" : "LOSE";
		}

		/// <summary>
		/// A match in progress whose last round was not played by both within GRGT seconds ends: each
		/// player who has not played it gives up.
		/// </summary>
		void checkExpiry(Match match)
		{
			if (match.state != "IN_PROGRESS" || secondsLeft(match) > 0)
				return;
			for (int seat = 0; seat < 2; seat++)
				if (!match.last.played(seat))
					match.giveUp[seat] = 1;
			match.state = "FINISHED";
			match.expired = true;
		}

		int secondsLeft(Match match)
		{
			if (match.state != "IN_PROGRESS")
				return 0;
			double left = Tree.number(matchSettings, "GRGT") - (DateTime.Now - match.last.started).TotalSeconds;
			return Math.Max(0, (int)left);
		}

		/// <summary>
		/// The Game shape. Per-player round data sits in roundsUser1/roundsUser2, matched to rounds by
		/// position; questions holds every question the rounds use.
		/// </summary>
		Dictionary<string, object> matchJson(Match match)
		{
			bool tournament = match.type == "TOURNAMENT";
			List<object> rounds = new List<object>();
			List<object>[] roundsUser = { new List<object>(), new List<object>() };
			foreach (Round round in match.rounds)
			{
				rounds.Add(Tree.obj("availableCategories", Tree.list(round.categories),
					"roundQuestions", Tree.list(round.questions.Select(q => Tree.obj("id", q)))));
				for (int seat = 0; seat < 2; seat++)
				{
					Seat side = round.seats[seat];
					Dictionary<string, object> played = Tree.obj("answer_state", side.state,
						"roundQuestions", Tree.list(side.answers.Select(a => Tree.obj("id", a.Key, "answer", a.Value, "joker_gambling", side.jokerGambling == a.Key ? 1 : 0))));
					if (tournament)
						played["categories"] = Tree.list(side.categories);
					roundsUser[seat].Add(played);
				}
			}
			List<object> questions = Tree.list(match.rounds.SelectMany(r => r.questions).Distinct().Select(q => Tree.obj(
				"data", bank[q],
				"category", Tree.obj("data", Tree.obj("id", categoryOf[q], "name", "category_" + categoryOf[q])))));

			Dictionary<string, object> json = Tree.obj(
				"id", match.id,
				"type", match.type,
				"state", match.state,
				"settings", tournament ? tournamentSettings : matchSettings,
				"user1", userJson(match.players[0]),
				"user2", userJson(match.players[1]),
				"rounds", rounds,
				"roundsUser1", roundsUser[0],
				"roundsUser2", roundsUser[1],
				"questions", questions);
			if (!tournament)
			{
				json["date_created"] = match.created.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				json["secondRemaining"] = secondsLeft(match);
				for (int seat = 0; seat < 2; seat++)
				{
					json["user_" + (seat + 1) + "_giveup"] = match.giveUp[seat];
					json["user_" + (seat + 1) + "_collected"] = match.collected[seat] ? 1 : 0;
				}
			}
			return json;
		}

		Dictionary<string, object> gameReply(Match match, Account me)
		{
			return Tree.obj("game", matchJson(match), "user", userJson(me));
		}

		/// <summary>
		/// The match named by game_id (MISSING_GAME_ID, MISSING_GAME), brought up to date.
		/// </summary>
		Match findMatch(Call call)
		{
			if (call.text("game_id") == "")
				throw new Refusal("MISSING_GAME_ID");
			Match match = matches.Find(m => m.id == call.text("game_id") && !m.removed);
			if (match == null)
				throw new Refusal("MISSING_GAME");
			checkExpiry(match);
			return match;
		}

		/// <summary>
		/// The match named by game_id, which the caller plays in (MISSING_GAME otherwise).
		/// </summary>
		Match myMatch(Call call, out int seat)
		{
			Match match = findMatch(call);
			seat = match.seatOf(call.me);
			if (seat < 0)
				throw new Refusal("MISSING_GAME");
			return match;
		}

		/// <summary>
		/// The checks before the caller plays the last round of the match named by game_id.
		/// </summary>
		Match playableMatch(Call call, out int seat)
		{
			Match match = findMatch(call);
			seat = match.seatOf(call.me);
			if (seat < 0)
				throw new Refusal("USER_NOT_IN_GAME");
			if (match.giveUp[1 - seat] != 0)
				throw new Refusal("OPPONENT_GIVE_UP");
			if (match.type == "DEFY" && seat == 1 && !match.accepted)
				throw new Refusal("DEFY_NOT_AVAILABLE");
			if (match.finished || match.last.played(seat))
				throw new Refusal("USER_CANT_PLAY");
			return match;
		}

		/// <summary>
		/// The matches a player sees: not declined, not finished and collected, and not a challenge
		/// received that is no longer open.
		/// </summary>
		bool listed(Match match, Account account)
		{
			int seat = match.seatOf(account);
			if (seat < 0 || match.removed || (match.finished && match.collected[seat]))
				return false;
			return !(match.type == "DEFY" && seat == 1 && !match.accepted && match.state != "PENDING");
		}

		/// <summary>
		/// Slots taken: the listed matches, received challenges not accepted yet left out.
		/// </summary>
		bool hasFreeSlot(Account account)
		{
			int used = matches.Count(m => listed(m, account) && !(m.type == "DEFY" && m.seatOf(account) == 1 && !m.accepted));
			return used < Tree.number(account.user, "profile/maxSlot");
		}

		/// <summary>
		/// With game_id: that match ("game", and "games" holding it). Without: every match the player
		/// sees, received challenges included.
		/// </summary>
		Dictionary<string, object> getGames(Call call)
		{
			if (call.text("game_id") != "")
			{
				int seat;
				Dictionary<string, object> reply = gameReply(myMatch(call, out seat), call.me);
				reply["games"] = Tree.list(new[] { reply["game"] });
				return reply;
			}
			foreach (Match match in matches)
				checkExpiry(match);
			return Tree.obj("games", Tree.list(matches.Where(m => listed(m, call.me)).Select(matchJson)), "user", userJson(call.me));
		}

		/// <summary>
		/// opponent_id "" joins the oldest random match waiting for a second player, or opens one;
		/// a chosen opponent gets a challenge (DEFY), pending until accepted.
		/// </summary>
		Dictionary<string, object> newGame(Call call)
		{
			Account me = call.me;
			string opponentId = call.text("opponent_id");
			Account opponent = null;
			if (opponentId == me.id)
				throw new Refusal("DOUBLE_PERSONALITY");
			if (opponentId != "")
			{
				opponent = findId(opponentId);
				if (opponent == null)
					throw new Refusal("INVALID_OPPONENT");
			}
			if (!hasFreeSlot(me))
				throw new Refusal("YOU_NO_SLOT_AVAILABLE");

			Match match;
			if (opponent != null)
			{
				if (matches.Exists(m => !m.finished && !m.removed && m.seatOf(me) >= 0 && m.seatOf(opponent) >= 0))
					throw new Refusal("ALREADY_DEFIED");
				match = openMatch(me, "DEFY", "PENDING");
				match.players[1] = opponent;
			}
			else
			{
				match = matches.Find(m => m.type == "NORMAL" && m.state == "CREATED" && m.players[0] != me);
				if (match != null)
				{
					match.players[1] = me;
					match.accepted = true;
					match.state = "IN_PROGRESS";
					match.last.started = DateTime.Now;
				}
				else
				{
					match = openMatch(me, "NORMAL", "CREATED");
				}
			}
			return gameReply(match, me);
		}

		Match openMatch(Account first, string type, string state)
		{
			Match match = new Match { id = "game-" + (++matchCount), type = type, state = state };
			match.players[0] = first;
			match.rounds.Add(newRound(match.rounds));
			matches.Add(match);
			return match;
		}

		/// <summary>
		/// A challenge received and still open (DEFY_NOT_AVAILABLE otherwise).
		/// </summary>
		Match openChallenge(Call call)
		{
			if (call.text("game_id") == "")
				throw new Refusal("MISSING_GAME_ID");
			Match match = matches.Find(m => m.id == call.text("game_id") && !m.removed);
			if (match == null || match.type != "DEFY" || match.seatOf(call.me) != 1 || match.accepted)
				throw new Refusal("DEFY_NOT_AVAILABLE");
			return match;
		}

		Dictionary<string, object> defyAccept(Call call)
		{
			Match match = openChallenge(call);
			if (match.finished)
				throw new Refusal("DEFY_CANCEL");
			if (!hasFreeSlot(call.me))
				throw new Refusal("YOU_NO_SLOT_AVAILABLE");
			match.accepted = true;
			match.state = "IN_PROGRESS";
			match.last.started = DateTime.Now;
			return gameReply(match, call.me);
		}

		/// <summary>
		/// The challenge is gone for both players: the challenger's list loses it.
		/// </summary>
		Dictionary<string, object> defyDecline(Call call)
		{
			openChallenge(call).removed = true;
			return userReply(call.me);
		}

		/// <summary>
		/// The first player to choose fixes the round's favourite category: it moves first and gets
		/// 3 questions, the other two 2 each. The caller's round starts (answer_state STARTED).
		/// </summary>
		Dictionary<string, object> selectFavoriteCategory(Call call)
		{
			int seat;
			Match match = playableMatch(call, out seat);
			int favourite = call.number("favorite_category_id");
			if (favourite == 0)
				throw new Refusal("MISSING_FAVORITE_CATEGORY_ID");
			Round round = match.last;
			if (!round.categories.Contains(favourite))
				throw new Refusal("CANT_SELECT_CATEGORIES");

			if (!round.favouriteChosen)
			{
				round.favouriteChosen = true;
				if (round.categories[0] != favourite)
				{
					round.categories.Remove(favourite);
					round.categories.Insert(0, favourite);
					fillQuestions(round, match.rounds.Where(r => r != round).SelectMany(r => r.questions).ToList());
				}
			}
			if (round.seats[seat].state == "NONE")
			{
				round.seats[seat].state = "STARTED";
				round.seats[seat].started = DateTime.Now;
			}
			return gameReply(match, call.me);
		}

		/// <summary>
		/// Stores the answers sent as answers[QUESTION_ID]=ANSWER_INDEX for the round's own questions
		/// and the gambling joker's question (joker_gambling); the seat has played.
		/// </summary>
		static void storeAnswers(Call call, Round round, Seat seat)
		{
			foreach (KeyValuePair<string, string> pair in call.map("answers"))
			{
				int question, answer;
				if (int.TryParse(pair.Key, out question) && int.TryParse(pair.Value, out answer) && round.questions.Contains(question))
					seat.answers[question] = answer;
			}
			if (round.questions.Contains(call.number("joker_gambling")))
				seat.jokerGambling = call.number("joker_gambling");
			seat.state = "FINISHED";
		}

		/// <summary>
		/// Stores the caller's answers for the last round; answers sent too long after the favourite
		/// category was chosen are refused (ROUND_TIME_UP) and the round counts as unanswered. Once
		/// both have played it, the match ends if a player has won GWNR rounds, else a new round
		/// starts.
		/// </summary>
		Dictionary<string, object> answerQuestions(Call call)
		{
			if (findMatch(call).expired)
				throw new Refusal("GAME_EXPIRED");
			int seat;
			Match match = playableMatch(call, out seat);
			Round round = match.last;
			Seat side = round.seats[seat];
			double limit = Tree.number(matchSettings, "GRT") + Tree.number(matchSettings, "GJTS") + ANSWER_GRACE;
			bool late = side.state == "STARTED" && (DateTime.Now - side.started).TotalSeconds > limit;
			if (late)
				side.state = "FINISHED";
			else
				storeAnswers(call, round, side);
			if (round.finished)
			{
				if (roundsWon(match, 0) >= Tree.number(matchSettings, "GWNR") || roundsWon(match, 1) >= Tree.number(matchSettings, "GWNR"))
					match.state = "FINISHED";
				else
					match.rounds.Add(newRound(match.rounds));
			}
			if (late)
				throw new Refusal("ROUND_TIME_UP");
			return gameReply(match, call.me);
		}

		Dictionary<string, object> giveUp(Call call)
		{
			int seat;
			Match match = myMatch(call, out seat);
			if (match.finished)
				throw new Refusal("GAME_ALREADY_FINISHED");
			match.giveUp[seat] = 1;
			match.state = "FINISHED";
			return gameReply(match, call.me);
		}

		/// <summary>
		/// Hands out the caller's reward for a finished match, once (later calls get an empty one):
		/// gold, rank (NORMAL matches only) from the app settings, a camembert piece and a medal for
		/// a win; the user's statistics count the match.
		/// </summary>
		Dictionary<string, object> finish(Call call)
		{
			int seat;
			Match match = myMatch(call, out seat);
			if (!match.finished)
				throw new Refusal("GAME_NOT_FINISHED");

			string result = outcome(match, seat);
			Dictionary<string, object> given = reward(0, 0, 0, 0);
			if (!match.collected[seat])
			{
				match.collected[seat] = true;
				bool won = result.StartsWith("WIN");
				int gold = won ? WIN_GOLD : result == "LOSE" ? LOSE_GOLD : 0;
				int rank = match.type != "NORMAL" ? 0 : config(won ? "game_win_rank" : "game_lose_rank");
				int camembert = won ? 1 : 0;
				Dictionary<string, object> user = call.me.user;
				Tree.add(user, "currencies/gold", gold);
				Tree.add(user, "currencies/camembert", camembert);
				Tree.add(user, "voucher/progress", won ? 1 : 0);
				addRank(call.me, rank);
				countStats(match, seat, result);
				given = reward(gold, camembert, rank, 0);
			}
			given["gameType"] = match.type;
			given["gameUserState"] = result;
			Dictionary<string, object> reply = gameReply(match, call.me);
			reply["reward"] = given;
			return reply;
		}

		/// <summary>
		/// Adds the match to the player's statistics: its result, its finished rounds, the longest
		/// match, and the answers of every round the player played, overall and per category.
		/// </summary>
		void countStats(Match match, int seat, string result)
		{
			Dictionary<string, object> user = match.players[seat].user;
			Tree.add(user, result.StartsWith("WIN") ? "stats/nbGameWin" : result == "LOSE" ? "stats/nbGameLose" : "stats/nbGameGiveUp", 1);
			int rounds = 0;
			foreach (Round round in match.rounds)
			{
				if (round.finished)
				{
					rounds++;
					int difference = roundScore(round, seat, matchSettings) - roundScore(round, 1 - seat, matchSettings);
					Tree.add(user, difference > 0 ? "stats/nbRoundWin" : difference < 0 ? "stats/nbRoundLose" : "stats/nbRoundDraw", 1);
				}
				if (!round.played(seat))
					continue;
				foreach (int question in round.questions)
				{
					string key = isRight(round, seat, question) ? "nbQuestionsRight" : "nbQuestionsWrong";
					Tree.add(user, "stats/" + key, 1);
					Tree.add(user, "stats/categories/c_" + categoryOf[question] + "/" + key, 1);
				}
			}
			if (rounds > Tree.number(user, "stats/nbRoundLongestGame"))
				Tree.set(user, "stats/nbRoundLongestGame", rounds);
		}
	}
}
