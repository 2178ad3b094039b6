using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[Collection("Engine")]
public class MatchJobsTests
{
	static T view<T>(UIManager.UIMENU id) where T : UIView { return (T)Singleton<UIManager>.Instance.getView(id); }
	static T controller<T>(UIManager.UIMENU id) where T : UIController { return (T)Singleton<UIManager>.Instance.getController(id); }
	static Game game { get { return Singleton<GameManager>.Instance.currentGame; } }

	static Dictionary<string, string> me()
	{
		CognitoIdentity c = Singleton<AuthManager>.Instance.cognitoIdentity;
		return new Dictionary<string, string> { { "identity_id", c.getIdentityID() }, { "token", c.getToken() } };
	}

	static Play ann(out Dictionary<string, string> bob)
	{
		Play play = new Play();
		play.signUp("ann@example.com", "secret1", "Ann");
		bob = play.player("bob@example.com", "Bob");
		return play;
	}

	static Dictionary<string, object> d(object o) { return (Dictionary<string, object>)o; }
	static List<object> l(object o) { return (List<object>)o; }

	/// <summary>The error name a server call is refused with, or null.</summary>
	static string refusal(Play play, string uri, Dictionary<string, string> who, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>(who);
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		Dictionary<string, object> reply = play.server.Handle(uri, form);
		return reply.ContainsKey("error") ? d(reply["error"]).Keys.First() : null;
	}

	/// <summary>Another player's round straight through the server: the first offered category, every answer right or wrong.</summary>
	static Dictionary<string, object> serverRound(Play play, Dictionary<string, string> who, string id, bool right)
	{
		Dictionary<string, object> g = d(play.call("game/get", who, "game_id", id)["game"]);
		object category = l(d(l(g["rounds"]).Last())["availableCategories"])[0];
		g = d(play.call("game/select/favorite/category", who, "game_id", id, "favorite_category_id", category.ToString())["game"]);
		List<string> fields = new List<string> { "game_id", id };
		foreach (object q in l(d(l(g["rounds"]).Last())["roundQuestions"]))
		{
			object qid = d(q)["id"];
			int answer = Convert.ToInt32(d(l(g["questions"]).Select(d).First(x => d(x["data"])["id"].ToString() == qid.ToString())["data"])["right_answer"]);
			fields.AddRange(new[] { "answers[" + qid + "]", (right ? answer : answer % 4 + 1).ToString() });
		}
		return d(play.call("game/answer/questions", who, fields.ToArray())["game"]);
	}

	static void newGame(Play play, string how)
	{
		play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
		play.run("tap OnClickBtnNewGame");
		play.until(() => play.at(UIManager.UIMENU.UIGAMEMODMP));
		play.run("tap " + how);
	}

	/// <summary>From the categories: a card is the favourite, the deal, then every question answered right or wrong.</summary>
	static void uiRound(Play play, bool right)
	{
		UIViewCategories categories = view<UIViewCategories>(UIManager.UIMENU.UICATEGORIES);
		play.until(() => play.at(UIManager.UIMENU.UICATEGORIES) && categories.categoryCards[0].GetComponent<UnityEngine.UI.Button>().interactable);
		play.run("tap OnClickBtnCategory1");
		play.until(() => UIControllerQuestions.categories.Count == 3);
		play.run("tap OnClickBtnPlay");
		for (int i = 0; i < 7; i++)
			answer(play, right);
		play.until(() => play.at(UIManager.UIMENU.UIROWSCORE) && play.popup == UIManager.UIPOPUP.NONE, 30);
	}

	static UIButtonAnswer answer(Play play, bool right)
	{
		UIViewQuestions q = view<UIViewQuestions>(UIManager.UIMENU.UIQUESTIONS);
		play.until(() => play.at(UIManager.UIMENU.UIQUESTIONS) && UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS && Enumerable.Range(1, 4).Any(i => q.getBtnAnswerById(i).button.interactable));
		int solution = controller<UIControllerQuestions>(UIManager.UIMENU.UIQUESTIONS).currentCard.question.getInt("right_answer");
		int slot = Enumerable.Range(1, 4).First(i => (q.getBtnAnswerById(i).indexAnswer == solution) == right && q.getBtnAnswerById(i).button.interactable);
		play.run("tap OnClickBtnAnswer" + slot);
		return q.getBtnAnswerById(slot);
	}

	[Fact]
	public void RandomMatchShowsBothNicknamesThenTheCategories()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			play.call("game/new", bob, "opponent_id", "");
			newGame(play, "OnClickBtnRandom");
			play.until(() => play.at(UIManager.UIMENU.UIVERSUS));
			UIViewVersus versus = view<UIViewVersus>(UIManager.UIMENU.UIVERSUS);
			Assert.Equal(new[] { "Ann", "Bob" }, new[] { versus.pseudo1.text, versus.pseudo2.text });

			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
			int favourite = game.getLastRound().getAvailableCategories()[1];
			play.frames(20);
			play.run("tap OnClickBtnCategory2");
			play.until(() => UIControllerQuestions.categories.Count == 3);
			UIControllerCategories categories = controller<UIControllerCategories>(UIManager.UIMENU.UICATEGORIES);
			Assert.Equal(favourite, UIControllerQuestions.categories[0].getId());
			Assert.Equal("3", categories.decks[1].label.text);
			play.until(() => categories.wheel.selectedCategory != null && !categories.wheel.isScrolling);
			Assert.Equal(favourite, categories.wheel.selectedCategory.category.getId());
		}
	}

	[Fact]
	public void ARoundMarksAnswersTakesJokersOnceAndSendsTheAnswersAtTimeUp()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			newGame(play, "OnClickBtnRandom");
			play.until(() => play.at(UIManager.UIMENU.UIVERSUS));
			Assert.Equal("Random opponent", view<UIViewVersus>(UIManager.UIMENU.UIVERSUS).pseudo2.text);
			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
			play.frames(20);
			play.run("tap OnClickBtnCategory1");
			play.until(() => UIControllerQuestions.categories.Count == 3);
			play.run("tap OnClickBtnPlay");
			UIControllerQuestions questions = controller<UIControllerQuestions>(UIManager.UIMENU.UIQUESTIONS);
			UIViewQuestions q = questions.getView();
			Assert.Equal(7, game.getLastRound().questions.Count);

			answer(play, true);
			Assert.Equal(1, questions.currentScore);
			Assert.Equal(UIButtonAnswer.STATE.RED, answer(play, false).currentState);
			Assert.Equal(1, questions.currentScore);

			answer(play, true);
			play.frames(40);
			int gold = play.user.currency.getGold();
			play.until(() => q.btnAnswer1.button.interactable && UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS);
			play.run("tap OnClickBtnJoker5050", "tap OnClickBtnJoker5050");
			play.until(() => play.user.currency.getGold() == gold - 1);
			Assert.Equal(2, Enumerable.Range(1, 4).Count(i => q.getBtnAnswerById(i).button.interactable));
			Assert.False(q.containerJokers.btnJoker5050.button.interactable);
			questions.changeTime(-30);
			float time = questions.currentTime;
			play.run("tap OnClickBtnJokerTimer", "tap OnClickBtnJokerTimer");
			Assert.InRange(questions.currentTime, time + 14, time + 15);
			play.until(() => play.user.currency.getGold() == gold - 2);
			answer(play, true);

			play.until(() => q.btnAnswer1.button.interactable && UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS);
			questions.changeTime(-questions.currentTime);
			Assert.True(questions.timeUpText.activeSelf);
			play.until(() => play.popup == UIManager.UIPOPUP.UIENDROW);
			UIPopupEndRow end = (UIPopupEndRow)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIENDROW);
			play.until(() => end.rowScoreRound.rightScore.label.text == "3");
			Dictionary<string, object> seat = d(l(d(play.call("game/get", me(), "game_id", game.getId())["game"])["roundsUser1"])[0]);
			Assert.Equal("FINISHED", seat["answer_state"]);
			Assert.Equal(4, l(seat["roundQuestions"]).Count);
			Assert.Equal(gold - 2, play.user.currency.getGold());
		}
	}

	static PointerEventData at(float x) { return new PointerEventData { position = new Vector2(x, 0) }; }

	[Fact]
	public void RowScoreShowsBothScoresSwipesShowsHistoryAndPlaysTheNextRound()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			string id = (string)d(play.call("game/new", bob, "opponent_id", "")["game"])["id"];
			newGame(play, "OnClickBtnRandom");
			uiRound(play, true);
			serverRound(play, bob, id, false);
			play.run("key F5");
			UIControllerRowScore rows = controller<UIControllerRowScore>(UIManager.UIMENU.UIROWSCORE);
			play.until(() => rows.rounds.Count == 2 && rows.btnPlay != null && rows.btnPlay.label.text == "PLAY");
			UIRowScoreRound first = rows.rounds.Find(r => r.linkedGameRound.index == 0);
			Assert.Equal(new[] { "7", "0" }, new[] { first.rightScore.label.text, first.leftScore.label.text });

			UIViewRowScore view = rows.getView();
			view.OnSwipeBegin(at(100));
			view.OnSwipeEnd(at(400));
			Assert.True(first.isFocused);
			first.OnClickBtnRound();
			UIPopupRowHistory history = (UIPopupRowHistory)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIROWHISTORY);
			play.until(() => play.popup == UIManager.UIPOPUP.UIROWHISTORY && history.gameObject.activeInHierarchy);
			Question question = first.linkedGameRound.getQuestion(2, 0);
			Assert.Equal(question.getTxtQuestion(), history.txtQuestion.text);
			UIButtonHistoricAnswer[] answers = { history.answer1, history.answer2, history.answer3, history.answer4 };
			Assert.Equal(new[] { "Ann", "Bob" }, answers.Select(a => a.txtNickname.text).Where(n => n != "").OrderBy(n => n));
			play.run("tap OnClickBtnNextQuestion");
			Assert.Equal(first.linkedGameRound.getQuestion(2, 1).getTxtQuestion(), history.txtQuestion.text);
			play.run("tap OnClickBtnOK");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);

			view.OnSwipeBegin(at(400));
			view.OnSwipeEnd(at(100));
			Assert.True(rows.rounds.Find(r => r.linkedGameRound.index == 1).isFocused);
			play.run("tap OnClickBtnPlay");
			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
			Assert.Equal(1, game.getLastRoundIndex());
		}
	}

	[Fact]
	public void EndOfMatchShowsVictoryAndCollectsTheRewardOnce()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			string id = (string)d(play.call("game/new", bob, "opponent_id", "")["game"])["id"];
			play.call("game/new", me(), "opponent_id", "");
			serverRound(play, me(), id, true);
			serverRound(play, bob, id, false);
			serverRound(play, bob, id, false);
			UIControllerGameList list = controller<UIControllerGameList>(UIManager.UIMENU.UIGAMELIST);
			play.run("tap OnClickBtnRefresh");
			play.until(() => list.slots.Count == 5);
			((UIGameListSlotGame)list.slots[0]).OnClickBtn();
			UIControllerRowScore rows = controller<UIControllerRowScore>(UIManager.UIMENU.UIROWSCORE);
			play.until(() => rows.btnPlay != null && rows.btnPlay.label.text == "PLAY");
			play.run("tap OnClickBtnPlay");
			uiRound(play, true);
			play.until(() => rows.btnPlay != null && rows.btnPlay.label.text == "REWARDS");
			int gold = play.user.currency.getGold(), rank = play.user.profile.getRank();
			play.run("tap OnClickBtnPlay");
			UIPopupEndGame end = (UIPopupEndGame)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIENDGAME);
			play.until(() => end.btnGetIt.gameObject.activeSelf);
			Assert.Equal("VICTORY!", end.txtTitle.text);
			Assert.Equal("10", end.reward3.label.text);
			Assert.Equal(gold.ToString(), end.lblGold.label.text);
			play.run("tap OnClickBtnOK");
			play.until(() => end.lblGold.label.text == (gold + 10).ToString() && end.lblRank.label.text == (rank + 10).ToString());
			play.until(() => play.popup == UIManager.UIPOPUP.UIENDGAMEWATCHAD && Commands.openPopup().gameObject.activeInHierarchy);
			play.run("tap OnClickClose");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE && play.at(UIManager.UIMENU.UIGAMELIST));
			play.until(() => list.slots.Count == 5 && list.slots.All(slot => !(slot is UIGameListSlotGame)));
			Assert.Equal(0, Convert.ToInt32(d(play.call("game/finish", me(), "game_id", id)["reward"])["gold"]));
			Assert.Equal(gold + 10, Convert.ToInt32(d(d(play.call("account/refresh", me())["user"])["currencies"])["gold"]));
		}
	}

	[Fact]
	public void GivingUpLetsTheOpponentWinOnBothLists()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			string id = (string)d(play.call("game/new", me(), "opponent_id", "")["game"])["id"];
			play.call("game/new", bob, "opponent_id", "");
			UIControllerGameList list = controller<UIControllerGameList>(UIManager.UIMENU.UIGAMELIST);
			play.run("tap OnClickBtnRefresh");
			play.until(() => list.slots.Count == 5);
			((UIGameListSlotGame)list.slots[0]).OnClickBtn();
			play.until(() => play.at(UIManager.UIMENU.UIROWSCORE));
			play.run("tap OnClickBtnGiveUp");
			play.until(() => play.popup == UIManager.UIPOPUP.UIGIVEUP && Commands.openPopup().gameObject.activeInHierarchy);
			play.run("tap OnClickBtnGiveUp");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST) && play.popup == UIManager.UIPOPUP.NONE && list.slots.Count == 5 && list.slots[0].txtState.text == "FINISHED");
			Dictionary<string, object> seen = d(l(play.call("game/get", bob)["games"]).Single());
			Assert.Equal("FINISHED 1", seen["state"] + " " + seen["user_1_giveup"]);
			Assert.Equal("WIN_GIVE_UP", d(play.call("game/finish", bob, "game_id", id)["reward"])["gameUserState"]);

			((UIGameListSlotGame)list.slots[0]).OnClickBtn();
			UIPopupEndGame end = (UIPopupEndGame)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIENDGAME);
			play.until(() => end.btnGetIt.gameObject.activeSelf);
			Assert.Equal("DEFEAT", end.txtTitle.text);
		}
	}

	static string idOf(Play play, Dictionary<string, string> who) { return (string)d(play.call("account/refresh", who)["user"])["id"]; }

	[Fact]
	public void ChallengeByNicknameThenTheRefusalShows()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			newGame(play, "OnClickBtnSearch");
			play.until(() => play.at(UIManager.UIMENU.UIGAMEMODMPSEARCH));
			play.run("type searchInput Nobody", "tap OnClickBtnSearch");
			play.until(() => play.serverInfo != null);
			Assert.Contains("No player with this nickname", play.serverInfo);
			play.run("tap OnClickBtn1", "type searchInput Bob", "tap OnClickBtnSearch");
			UIViewGameModMPSearch search = view<UIViewGameModMPSearch>(UIManager.UIMENU.UIGAMEMODMPSEARCH);
			play.until(() => search.btnFound.gameObject.activeSelf);
			Assert.Equal("Bob", search.lblNickname.text);
			play.run("tap OnClickBtnFound");
			play.until(() => play.at(UIManager.UIMENU.UIVERSUS));
			Assert.Equal("Bob", view<UIViewVersus>(UIManager.UIMENU.UIVERSUS).pseudo2.text);
			uiRound(play, true);
			play.run("tap OnClickBtnBack");
			UIControllerGameList list = controller<UIControllerGameList>(UIManager.UIMENU.UIGAMELIST);
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST) && list.slots.Count == 5);
			Assert.Equal("CHALLENGE - ME VS Bob", list.slots[0].txtTitle.text);
			Assert.Equal("WAITING", list.slots[0].txtState.text.Split(' ')[0]);

			play.call("game/defy/decline", bob, "game_id", game.getId());
			play.run("tap OnClickBtnRefresh");
			play.until(() => play.serverInfo != null);
			Assert.Equal("Challenge: Bob did not accept your challenge.", play.serverInfo);
		}
	}

	[Fact]
	public void ChallengedPlayerAcceptsAndAFriendIsChallengedFromTheList()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			play.call("game/new", bob, "opponent_id", play.user.getId());
			play.run("tap OnClickBtnRefresh");
			play.until(() => play.serverInfo != null);
			Assert.Equal("Challenge: Bob challenges you! Do you accept?", play.serverInfo);
			play.run("tap OnClickBtn1");
			UIControllerRowScore rows = controller<UIControllerRowScore>(UIManager.UIMENU.UIROWSCORE);
			play.until(() => play.at(UIManager.UIMENU.UIROWSCORE) && rows.btnPlay != null && rows.btnPlay.label.text == "PLAY");
			Assert.Equal("IN_PROGRESS", game.getString("state"));

			play.call("account/friend/add", me(), "user_id", idOf(play, play.player("carl@example.com", "Carl")));
			play.run("tap OnClickBtnBack");
			newGame(play, "OnClickBtnFriend");
			play.until(() => play.at(UIManager.UIMENU.UIFRIENDSLIST));
			UIFRIEND friend = null;
			play.until(() => (friend = view<UIViewFriendsList>(UIManager.UIMENU.UIFRIENDSLIST).GetComponentInChildren<UIFRIEND>()) != null);
			friend.ButtonChallengeFriend();
			play.until(() => play.at(UIManager.UIMENU.UIVERSUS));
			Assert.Equal("Carl", view<UIViewVersus>(UIManager.UIMENU.UIVERSUS).pseudo2.text);
			Assert.Equal("DEFY PENDING", game.getString("type") + " " + game.getString("state"));
		}
	}

	[Fact]
	public void GameListSortsTheMatchesFillsFreeSlotsAndRefusesANewOneWhenFull()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			Dictionary<string, string> carl = play.player("carl@example.com", "Carl");
			string waiting = (string)d(play.call("game/new", me(), "opponent_id", idOf(play, play.player("dan@example.com", "Dan")))["game"])["id"];
			serverRound(play, me(), waiting, true);
			play.call("game/new", bob, "opponent_id", "");
			play.call("game/new", me(), "opponent_id", "");
			string finished = (string)d(play.call("game/new", carl, "opponent_id", play.user.getId())["game"])["id"];
			play.call("game/defy/accept", me(), "game_id", finished);
			play.call("game/giveup", carl, "game_id", finished);

			UIControllerGameList list = controller<UIControllerGameList>(UIManager.UIMENU.UIGAMELIST);
			play.run("tap OnClickBtnRefresh");
			play.until(() => list.slots.Count == 5 && list.slots[4].GetType() == typeof(UIGameListSlot));
			Assert.Equal(new[] { "FINISHED", "YOUR", "WAITING", "", "" }, list.slots.Select(slot => slot.txtState.text.Split(' ')[0]));
			Assert.Equal("- GAMES 3/5 -", view<UIViewGameList>(UIManager.UIMENU.UIGAMELIST).txtTitle.text);

			for (int i = 0; i < 2; i++)
				play.call("game/new", play.player("p" + i + "@example.com", "P" + i), "opponent_id", play.user.getId());
			play.call("game/new", me(), "opponent_id", "");
			play.call("game/new", me(), "opponent_id", "");
			newGame(play, "OnClickBtnRandom");
			play.until(() => play.serverInfo != null);
			Assert.Equal("New game: All your game slots are taken. Finish a game first.", play.serverInfo);
		}
	}

	[Fact]
	public void RoundsDealThreeCategoriesAndSevenQuestionsAndTakeTurnsUntilTheWinningRound()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			Dictionary<string, string> ann = me();
			string id = (string)d(play.call("game/new", ann, "opponent_id", idOf(play, bob))["game"])["id"];
			Assert.Equal("DEFY_NOT_AVAILABLE", refusal(play, "game/select/favorite/category", bob, "game_id", id, "favorite_category_id", "1"));
			Dictionary<string, object> g = d(play.call("game/get", ann, "game_id", id)["game"]);
			List<object> offered = l(d(l(g["rounds"])[0])["availableCategories"]);
			g = d(play.call("game/select/favorite/category", ann, "game_id", id, "favorite_category_id", offered[2].ToString())["game"]);
			Dictionary<string, object> questions = l(g["questions"]).Select(d).ToDictionary(q => d(q["data"])["id"].ToString(), q => d(d(q["category"])["data"])["id"]);
			List<object> round = l(d(l(g["rounds"])[0])["roundQuestions"]);
			Assert.Equal(3, offered.Distinct().Count());
			Assert.Equal(new[] { 3, 2, 2 }, round.GroupBy(q => questions[d(q)["id"].ToString()].ToString()).Select(c => c.Count()));
			Assert.Equal(offered[2].ToString(), questions[d(round[0])["id"].ToString()].ToString());

			serverRound(play, ann, id, true);
			Assert.Equal("USER_CANT_PLAY", refusal(play, "game/answer/questions", ann, "game_id", id));
			play.call("game/defy/accept", bob, "game_id", id);
			Assert.Equal(2, l(serverRound(play, bob, id, false)["rounds"]).Count);
			Assert.Equal("GAME_NOT_FINISHED", refusal(play, "game/finish", ann, "game_id", id));
			serverRound(play, bob, id, false);
			g = serverRound(play, ann, id, true);
			Assert.Equal("FINISHED 2", g["state"] + " " + l(g["rounds"]).Count);
			Assert.Equal("GAME_ALREADY_FINISHED", refusal(play, "game/giveup", bob, "game_id", id));
			Dictionary<string, object> reward = d(play.call("game/finish", bob, "game_id", id)["reward"]);
			Assert.Equal("LOSE 2 0", reward["gameUserState"] + " " + reward["gold"] + " " + reward["rank"]);
		}
	}

	[Fact]
	public void ChallengesRefuseYourselfUnknownPlayersAndASecondChallenge()
	{
		Dictionary<string, string> bob;
		using (Play play = ann(out bob))
		{
			Assert.Equal("DOUBLE_PERSONALITY", refusal(play, "game/new", me(), "opponent_id", play.user.getId()));
			Assert.Equal("INVALID_OPPONENT", refusal(play, "game/new", me(), "opponent_id", "nobody"));
			string id = (string)d(play.call("game/new", me(), "opponent_id", idOf(play, bob))["game"])["id"];
			Assert.Equal("ALREADY_DEFIED", refusal(play, "game/new", bob, "opponent_id", play.user.getId()));
			play.call("game/defy/decline", bob, "game_id", id);
			Assert.Equal("DEFY_NOT_AVAILABLE", refusal(play, "game/defy/accept", bob, "game_id", id));
			Assert.Empty(l(play.call("game/get", me())["games"]));
		}
	}

	[Fact]
	public void JokersAreOffWhenGoldIsShort()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			while (refusal(play, "account/joker/use", me()) == null) { }
			newGame(play, "OnClickBtnRandom");
			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
			play.frames(20);
			play.run("tap OnClickBtnCategory1");
			play.until(() => UIControllerQuestions.categories.Count == 3);
			play.run("tap OnClickBtnPlay");
			UIViewQuestions q = view<UIViewQuestions>(UIManager.UIMENU.UIQUESTIONS);
			play.until(() => q.btnAnswer1.button.interactable && UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS);
			Assert.Equal(0, play.user.currency.getGold());
			Assert.False(q.containerJokers.btnJoker5050.button.interactable || q.containerJokers.btnJokerTimer.button.interactable);
		}
	}
}
