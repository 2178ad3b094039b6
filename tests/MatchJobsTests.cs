/*
 * Plays whole matches from end to end. The signed-in player drives the real UI through Play's
 * scripted taps and waits, while every other player acts by calling the game server directly with
 * its own identity form. refusal and serverRound work on the server side; newGame, pick, answer,
 * uiRound, rowScore and list move the UI step by step, each waiting on what the screen shows
 * before it acts. Tests often set up state through the server and then check that the screens
 * reflect it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using M = UIManager.UIMENU;
using P = UIManager.UIPOPUP;
using Q = UIControllerQuestions;
using Form = System.Collections.Generic.Dictionary<string, string>;
using Json = System.Collections.Generic.Dictionary<string, object>;

/// <summary>Match jobs: Ann plays through the start's screens, the others straight through the server.</summary>
[Collection("Engine")]
public class MatchJobsTests : IDisposable
{
	readonly Play play = new Play();
	readonly Form bob;

	/// <summary>
	/// Signs the UI player up first, then registers a second player whose form is kept for server
	/// calls.
	/// </summary>
	public MatchJobsTests()
	{
		play.signUp("ann@example.com", "secret1", "Ann");
		bob = play.player("bob@example.com", "Bob");
	}

	public void Dispose() { play.Dispose(); }

	static T view<T>(M id) where T : UIView { return (T)Singleton<UIManager>.Instance.getView(id); }
	static T ctl<T>(M id) where T : UIController { return (T)Singleton<UIManager>.Instance.getController(id); }
	static T shown<T>(P id) where T : UIPopup { return (T)Singleton<UIManager>.Instance.getPopup(id); }
	static Game game { get { return Singleton<GameManager>.Instance.currentGame; } }
	static Json d(object o) { return (Json)o; }
	static List<object> l(object o) { return (List<object>)o; }
	/// <summary>
	/// Rebuilds the form from the current Cognito identity on every call, so it only works after
	/// sign-up and always carries the latest token.
	/// </summary>
	static Form me() { CognitoIdentity c = Singleton<AuthManager>.Instance.cognitoIdentity; return new Form { { "identity_id", c.getIdentityID() }, { "token", c.getToken() } }; }
	string idOf(Form who) { return (string)d(play.call("account/refresh", who)["user"])["id"]; }
	string open(Form who, string opponent) { return (string)d(play.call("game/new", who, "opponent_id", opponent)["game"])["id"]; }
	void go(M menu) { play.until(() => play.at(menu)); }
	/// <summary>
	/// Waits until the popup is both the current one and active in the hierarchy, not merely
	/// requested.
	/// </summary>
	void popup(P id) { play.until(() => play.popup == id && Commands.openPopup().gameObject.activeInHierarchy); }
	string info() { play.until(() => play.serverInfo != null); return play.serverInfo; }
	static PointerEventData at(float x) { return new PointerEventData { position = new Vector2(x, 0) }; }

	/// <summary>The error name a server call is refused with, or null.</summary>
	string refusal(string uri, Form who, params string[] fields)
	{
		// Copies the identity form so the extra name/value pairs never reach it, and calls Handle
		// directly so the reply, including any error, can be inspected.
		Form form = new Form(who);
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		Json reply = play.server.Handle(uri, form);
		return reply.ContainsKey("error") ? d(reply["error"]).Keys.First() : null;
	}

	/// <summary>A round through the server: the first offered category, every answer right or wrong.</summary>
	Json serverRound(Form who, string id, bool right)
	{
		// The last round in the game is the current one, and its first offered category is chosen
		// as the favourite.
		Json round = d(l(d(play.call("game/get", who, "game_id", id)["game"])["rounds"]).Last());
		Json g = d(play.call("game/select/favorite/category", who, "game_id", id, "favorite_category_id", l(round["availableCategories"])[0].ToString())["game"]);
		List<string> fields = new List<string> { "game_id", id };
		foreach (Json q in l(g["questions"]).Select(q => d(d(q)["data"])))
		{
			// A wrong answer is solution % 4 + 1, which always differs from a solution in the
			// range 1 to 4: 4 gives 1, and 2 gives 3.
			int solution = Convert.ToInt32(q["right_answer"]);
			fields.AddRange(new[] { "answers[" + q["id"] + "]", (right ? solution : solution % 4 + 1).ToString() });
		}
		return d(play.call("game/answer/questions", who, fields.ToArray())["game"]);
	}

	void newGame(string how)
	{
		go(M.UIGAMELIST);
		play.run("tap OnClickBtnNewGame");
		go(M.UIGAMEMOD);
		play.run("tap OnClickBtnQuickGame");
		go(M.UIGAMEMODMP);
		play.run("tap " + how);
	}

	/// <summary>On the categories: a card tapped as the favourite, the deal, then play.</summary>
	void pick(int card, string then = "tap OnClickBtnPlay")
	{
		UIViewCategories v = view<UIViewCategories>(M.UICATEGORIES);
		// Cards are tapped only once they are interactable, and the deal counts as complete when
		// the controller holds three categories.
		play.until(() => play.at(M.UICATEGORIES) && v.categoryCards[0].GetComponent<UnityEngine.UI.Button>().interactable);
		play.run("tap OnClickBtnCategory" + card);
		play.until(() => Q.categories.Count == 3);
		play.run(then);
	}

	void uiRound(bool right)
	{
		pick(1);
		// Seven answers make a full round. The row score is then awaited with a longer limit of
		// 30, and with no popup open.
		for (int i = 0; i < 7; i++)
			answer(right);
		play.until(() => play.at(M.UIROWSCORE) && play.popup == P.NONE, 30);
	}

	/// <summary>Waits for a question; taps an answer right or wrong, if asked.</summary>
	UIButtonAnswer answer(bool? right)
	{
		UIViewQuestions q = view<UIViewQuestions>(M.UIQUESTIONS);
		Func<int, UIButtonAnswer> btn = q.getBtnAnswerById;
		// Waits for the questions state with at least one interactable answer button, so that a
		// question is really on screen.
		play.until(() => play.at(M.UIQUESTIONS) && Q.currentState == Q.STATE.QUESTIONS && Enumerable.Range(1, 4).Any(i => btn(i).button.interactable));
		int solution = q.getController().currentCard.question.getInt("right_answer");
		// Picks an interactable slot whose answer matches the solution when right is true or null,
		// and one that does not match when it is false. With null nothing is tapped, so a test can
		// stop on a question that is showing.
		int slot = Enumerable.Range(1, 4).First(i => (btn(i).indexAnswer == solution) == (right ?? true) && btn(i).button.interactable);
		if (right != null)
			play.run("tap OnClickBtnAnswer" + slot);
		return btn(slot);
	}

	UIControllerRowScore rowScore(string button)
	{
		UIControllerRowScore rows = ctl<UIControllerRowScore>(M.UIROWSCORE);
		// The play button's label tells the row score's state, such as PLAY or REWARDS, so waiting
		// on the text waits for the expected state.
		play.until(() => play.at(M.UIROWSCORE) && rows.btnPlay != null && rows.btnPlay.label.text == button);
		return rows;
	}

	/// <summary>The list refreshed from the header, its first match opened if asked.</summary>
	UIControllerGameList list(bool openFirst = false)
	{
		UIControllerGameList list = ctl<UIControllerGameList>(M.UIGAMELIST);
		// Keeps the current slot objects so the wait below can tell a rebuilt list from the old
		// one.
		List<UIGameListSlot> shown = list.slots.ToList();
		int games = l(play.call("game/get", me())["games"]).Count;
		play.run("tap OnClickBtnRefresh");
		// A rebuilt list has five new slots, as many game slots as the server reports for the
		// player, and a plain UIGameListSlot, a free slot, at the end.
		play.until(() => list.slots.Count == 5 && !list.slots.Any(shown.Contains) && list.slots.Count(slot => slot is UIGameListSlotGame) == games && list.slots[4].GetType() == typeof(UIGameListSlot));
		if (openFirst)
			list.slots[0].OnClickBtn();
		return list;
	}

	[Fact]
	public void RandomMatchVersusFavouriteDealtWheelLandsNoJokersWithoutGold()
	{
		open(bob, "");
		// Uses jokers through the server until one is refused, leaving the player without any, so
		// both joker buttons are disabled later.
		while (refusal("account/joker/use", me()) == null) { }
		newGame("OnClickBtnRandom");
		go(M.UIVERSUS);
		UIViewVersus versus = view<UIViewVersus>(M.UIVERSUS);
		Assert.Equal("Ann Bob", versus.pseudo1.text + " " + versus.pseudo2.text);
		// The second available category belongs to card 2, the favourite tapped next. The play tap
		// is replaced so the deal and the wheel can be checked first.
		int favourite = game.getLastRound().getAvailableCategories()[1];
		pick(2, "screen");
		UIControllerCategories categories = ctl<UIControllerCategories>(M.UICATEGORIES);
		// The favourite comes first in the deal, and the second deck's label reads 3.
		Assert.Equal(favourite + " 3", Q.categories[0].getId() + " " + categories.decks[1].label.text);
		play.until(() => categories.wheel.selectedCategory != null && !categories.wheel.isScrolling);
		Assert.Equal(favourite, categories.wheel.selectedCategory.category.getId());
		play.run("tap OnClickBtnPlay");
		answer(null);
		UIViewQuestionsJoker jokers = view<UIViewQuestions>(M.UIQUESTIONS).containerJokers;
		Assert.False(jokers.btnJoker5050.button.interactable || jokers.btnJokerTimer.button.interactable);
	}

	[Fact]
	public void RoundMarksAnswersJokersOnceAnswersSentAtTimeUp()
	{
		newGame("OnClickBtnRandom");
		go(M.UIVERSUS);
		Assert.Equal("Random opponent", view<UIViewVersus>(M.UIVERSUS).pseudo2.text);
		pick(1);
		Q questions = ctl<Q>(M.UIQUESTIONS);
		answer(true);
		// A wrong tap turns the button red and leaves the score at 1, from the first right answer.
		Assert.Equal(UIButtonAnswer.STATE.RED, answer(false).currentState);
		Assert.Equal(1, questions.currentScore);

		int gold = play.user.currency.getGold();
		answer(null);
		UIViewQuestions q = view<UIViewQuestions>(M.UIQUESTIONS);
		// Each joker is tapped twice but charged only once. Gold falls by 1 for the 50/50, which
		// leaves two of the four answers, and by 2 in total after the timer.
		play.run("tap OnClickBtnJoker5050", "tap OnClickBtnJoker5050");
		play.until(() => play.user.currency.getGold() == gold - 1);
		Assert.Equal(2, Enumerable.Range(1, 4).Count(i => q.getBtnAnswerById(i).button.interactable));
		// The timer joker must add between 14 and 15 seconds to the clock, which allows for the
		// time that passes during the taps.
		questions.changeTime(-30);
		float time = questions.currentTime;
		play.run("tap OnClickBtnJokerTimer", "tap OnClickBtnJokerTimer");
		Assert.InRange(questions.currentTime, time + 14, time + 15);
		play.until(() => play.user.currency.getGold() == gold - 2);
		answer(true);

		answer(null);
		// Driving the clock to zero ends the question as time up. The row then shows two right
		// answers, and the server's seat is FINISHED with three questions recorded and the gold
		// spent.
		questions.changeTime(-questions.currentTime);
		Assert.True(questions.timeUpText.activeSelf);
		play.until(() => play.popup == P.UIENDROW && shown<UIPopupEndRow>(P.UIENDROW).rowScoreRound.rightScore.label.text == "2");
		Json seat = d(l(d(play.call("game/get", me(), "game_id", game.getId())["game"])["roundsUser1"])[0]);
		Assert.Equal("FINISHED 3 " + (gold - 2), seat["answer_state"] + " " + l(seat["roundQuestions"]).Count + " " + play.user.currency.getGold());
	}

	[Fact]
	public void RowScoreBothScoresSwipeHistoryNextRound()
	{
		// The UI's random request is expected to join this game, so the id names the shared match.
		string id = open(bob, "");
		newGame("OnClickBtnRandom");
		uiRound(true);
		serverRound(bob, id, false);
		play.run("key F5");
		UIControllerRowScore rows = rowScore("PLAY");
		UIRowScoreRound first = rows.rounds.Find(r => r.linkedGameRound.index == 0);
		// The player answered all seven questions right and the opponent none, which gives 7 and
		// 0.
		Assert.Equal("7 0", first.rightScore.label.text + " " + first.leftScore.label.text);

		// A swipe from x 100 to x 400 moves the row view, and tapping the first round then opens
		// its history.
		rows.getView().OnSwipeBegin(at(100));
		rows.getView().OnSwipeEnd(at(400));
		first.OnClickBtnRound();
		popup(P.UIROWHISTORY);
		UIPopupRowHistory history = shown<UIPopupRowHistory>(P.UIROWHISTORY);
		UIButtonHistoricAnswer[] answers = { history.answer1, history.answer2, history.answer3, history.answer4 };
		Assert.Equal("Ann Bob", string.Join(" ", answers.Select(a => a.txtNickname.text).Where(n => n != "").OrderBy(n => n)));
		play.run("tap OnClickBtnNextQuestion");
		Assert.Equal(first.linkedGameRound.getQuestion(2, 1).getTxtQuestion(), history.txtQuestion.text);
		play.run("tap OnClickBtnOK");
		play.until(() => play.popup == P.NONE);

		// Swiping back the other way takes the focus off the first round.
		rows.getView().OnSwipeBegin(at(400));
		rows.getView().OnSwipeEnd(at(100));
		Assert.False(first.isFocused);
		play.run("tap OnClickBtnPlay");
		go(M.UICATEGORIES);
	}

	[Fact]
	public void EndOfMatchVictoryRewardOnceThenHome()
	{
		string id = open(bob, "");
		// The player's random request joins the game the other player opened, so both sides play
		// their rounds under id.
		open(me(), "");
		serverRound(me(), id, true);
		// After the player's right round and the opponent's two wrong rounds, the UI round ends
		// the match, and the button reads REWARDS.
		serverRound(bob, id, false);
		serverRound(bob, id, false);
		list(true);
		rowScore("PLAY");
		play.run("tap OnClickBtnPlay");
		uiRound(true);
		rowScore("REWARDS");
		int gold = play.user.currency.getGold(), rank = play.user.profile.getRank();
		play.run("tap OnClickBtnPlay");
		UIPopupEndGame end = shown<UIPopupEndGame>(P.UIENDGAME);
		play.until(() => end.btnGetIt.gameObject.activeSelf);
		// Victory pays 10 gold. The label still shows the old gold until OK, and then both gold
		// and rank rise by 10; a second finish call pays 0, so the reward is given only once.
		Assert.Equal("VICTORY! 10 " + gold, end.txtTitle.text + " " + end.reward3.label.text + " " + end.lblGold.label.text);
		play.run("tap OnClickBtnOK");
		play.until(() => end.lblGold.label.text == (gold + 10).ToString() && end.lblRank.label.text == (rank + 10).ToString());
		popup(P.UIENDGAMEWATCHAD);
		play.run("tap OnClickClose");
		UIControllerGameList home = ctl<UIControllerGameList>(M.UIGAMELIST);
		play.until(() => play.popup == P.NONE && play.at(M.UIGAMELIST) && home.slots.Count == 5 && !home.slots.Any(slot => slot is UIGameListSlotGame));
		Assert.Equal("0", d(play.call("game/finish", me(), "game_id", id)["reward"])["gold"].ToString());
	}

	[Fact]
	public void GiveUpOpponentWinsBothListsUpdate()
	{
		string id = open(me(), "");
		open(bob, "");
		UIControllerGameList games = list(true);
		go(M.UIROWSCORE);
		// Give up is tapped twice: once on the row score and once in the popup to confirm.
		play.run("tap OnClickBtnGiveUp");
		popup(P.UIGIVEUP);
		play.run("tap OnClickBtnGiveUp");
		play.until(() => play.at(M.UIGAMELIST) && play.popup == P.NONE && games.slots.Count == 5 && games.slots[0].txtState.text == "FINISHED");
		Json seen = d(l(play.call("game/get", bob)["games"]).Single());
		// The opponent sees the game finished, with user_1_giveup set and a WIN_GIVE_UP result,
		// while opening the slot shows the player a defeat.
		Assert.Equal("FINISHED 1 WIN_GIVE_UP", seen["state"] + " " + seen["user_1_giveup"] + " " + d(play.call("game/finish", bob, "game_id", id)["reward"])["gameUserState"]);
		games.slots[0].OnClickBtn();
		play.until(() => shown<UIPopupEndGame>(P.UIENDGAME).btnGetIt.gameObject.activeSelf);
		Assert.Equal("DEFEAT", shown<UIPopupEndGame>(P.UIENDGAME).txtTitle.text);
	}

	[Fact]
	public void ChallengeByNicknameThenRefusalShows()
	{
		newGame("OnClickBtnSearch");
		go(M.UIGAMEMODMPSEARCH);
		// An unknown nickname produces an info message, and its first popup button is tapped
		// before the search is tried again.
		play.run("type searchInput Nobody", "tap OnClickBtnSearch");
		Assert.Contains("No player with this nickname", info());
		play.run("tap OnClickBtn1", "type searchInput Bob", "tap OnClickBtnSearch");
		play.until(() => view<UIViewGameModMPSearch>(M.UIGAMEMODMPSEARCH).btnFound.gameObject.activeSelf);
		play.run("tap OnClickBtnFound");
		go(M.UIVERSUS);
		Assert.Equal("Bob", view<UIViewVersus>(M.UIVERSUS).pseudo2.text);
		uiRound(true);
		play.run("tap OnClickBtnBack");
		UIGameListSlot slot = list().slots[0];
		Assert.StartsWith("CHALLENGE - ME VS Bob WAITING", slot.txtTitle.text + " " + slot.txtState.text);
		// A decline sent through the server reaches the player only after a list refresh.
		play.call("game/defy/decline", bob, "game_id", game.getId());
		play.run("tap OnClickBtnRefresh");
		Assert.Equal("Challenge: Bob did not accept your challenge.", info());
	}

	[Fact]
	public void ChallengeAcceptedAndFriendChallenged()
	{
		// A challenge aimed at the player by id shows up as an info popup after a refresh; its
		// first button accepts it and puts the game in progress.
		open(bob, play.user.getId());
		play.run("tap OnClickBtnRefresh");
		Assert.Equal("Challenge: Bob challenges you! Do you accept?", info());
		play.run("tap OnClickBtn1");
		rowScore("PLAY");
		Assert.Equal("IN_PROGRESS", game.getString("state"));

		// A third player is made a friend so the friend list has someone to challenge, and the new
		// game is a DEFY that is still PENDING.
		play.call("account/friend/add", me(), "user_id", idOf(play.player("carl@example.com", "Carl")));
		play.run("tap OnClickBtnBack");
		UIControllerGameList games = ctl<UIControllerGameList>(M.UIGAMELIST);
		play.until(() => play.at(M.UIGAMELIST) && games.slots.Count == 5 && games.slots.Count(slot => slot is UIGameListSlotGame) == 1);
		newGame("OnClickBtnFriend");
		UIFRIEND friend = null;
		play.until(() => play.at(M.UIFRIENDSLIST) && (friend = view<UIViewFriendsList>(M.UIFRIENDSLIST).GetComponentInChildren<UIFRIEND>()) != null);
		friend.ButtonChallengeFriend();
		go(M.UIVERSUS);
		Assert.Equal("Carl DEFY PENDING", view<UIViewVersus>(M.UIVERSUS).pseudo2.text + " " + game.getString("type") + " " + game.getString("state"));
	}

	[Fact]
	public void GameListSortedFreeSlotsFullRefused()
	{
		Form carl = play.player("carl@example.com", "Carl");
		// Sets up one game in each state: one waiting on its opponent after the player's round,
		// one random pairing where it is the player's turn, and one challenge that was accepted
		// and then given up.
		serverRound(me(), open(me(), idOf(play.player("dan@example.com", "Dan"))), true);
		open(bob, "");
		open(me(), "");
		string finished = open(carl, play.user.getId());
		play.call("game/defy/accept", me(), "game_id", finished);
		play.call("game/giveup", carl, "game_id", finished);
		// Slots are ordered finished, the player's turn, waiting, then two free slots. Their empty
		// text splits into empty words, which gives the trailing spaces.
		Assert.Equal("FINISHED YOUR WAITING  ", string.Join(" ", list().slots.Select(slot => slot.txtState.text.Split(' ')[0])));
		Assert.Equal("- GAMES 3/5 -", view<UIViewGameList>(M.UIGAMELIST).txtTitle.text);

		// Two more incoming challenges and two more random games fill every slot, so the UI's new
		// game is refused.
		for (int i = 0; i < 2; i++)
			open(play.player("p" + i + "@example.com", "P" + i), play.user.getId());
		open(me(), "");
		open(me(), "");
		newGame("OnClickBtnRandom");
		Assert.Equal("New game: All your game slots are taken. Finish a game first.", info());
	}

	[Fact]
	public void TurnsAndRoundsUntilTheWinnerWithTheirRefusals()
	{
		Form ann = me();
		// A player cannot challenge themselves, the challenged player cannot answer before
		// accepting, and no one can answer twice in a row.
		Assert.Equal("DOUBLE_PERSONALITY", refusal("game/new", ann, "opponent_id", play.user.getId()));
		string id = open(ann, idOf(bob));
		Assert.Equal("DEFY_NOT_AVAILABLE", refusal("game/answer/questions", bob, "game_id", id));
		serverRound(ann, id, true);
		Assert.Equal("USER_CANT_PLAY", refusal("game/answer/questions", ann, "game_id", id));
		play.call("game/defy/accept", bob, "game_id", id);
		// The opponent's first answer opens round two. The game ends after two rounds, with a loss
		// that brings the loser no gold and no rank.
		Assert.Equal(2, l(serverRound(bob, id, false)["rounds"]).Count);
		Assert.Equal("GAME_NOT_FINISHED", refusal("game/finish", ann, "game_id", id));
		serverRound(bob, id, false);
		Json g = serverRound(ann, id, true), reward = d(play.call("game/finish", bob, "game_id", id)["reward"]);
		Assert.Equal("FINISHED 2 LOSE 2 0", g["state"] + " " + l(g["rounds"]).Count + " " + reward["gameUserState"] + " " + reward["gold"] + " " + reward["rank"]);
	}
}
