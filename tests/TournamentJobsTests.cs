/*
 * Plays the tournament flow end to end through the Play harness, which taps handlers by name and
 * polls conditions with until. It covers entering with and without a ticket, one scored round,
 * running out of lives, and giving up. Helpers chain the screens: enter reaches the row screen or
 * the pay popup, playRound plays one round and reads the end-of-round popup, and collect takes the
 * final reward back to the game list. The last two tests skip the harness, build only the managers
 * they need and parse hand-written JSON models to check state selection and round scoring
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;
using DG.Tweening;
using Xunit;

[Collection("Engine")]
public class TournamentJobsTests
{
	static TournamentManager tournament { get { return Singleton<TournamentManager>.Instance; } }

	/// <summary>Game list → new game (the game modes) → tournament → start.</summary>
	static void enter(Play play)
	{
		play.run("tap OnClickBtnNewGame");
		play.until(() => play.at(UIManager.UIMENU.UIGAMEMOD));
		play.run("tap OnClickBtnTournament");
		play.until(() => play.at(UIManager.UIMENU.UIGAMEMODTOURNAMENT));
		play.run("tap OnClickBtnStart");
		// Which of the two ends the wait depends on whether the player still holds a ticket.
		play.until(() => play.at(UIManager.UIMENU.UIROWTOURNAMENT) || play.popup == UIManager.UIPOPUP.UITOURNAMENTPAY);
	}

	static T popupOf<T>() where T : UIPopup
	{
		// Passing true includes inactive children, so a popup is found even while hidden.
		return Singleton<CanvasPopup>.Instance.popups.GetComponentInChildren<T>(true);
	}

	static IEnumerable<UIGameListSlotTournament> tournamentSlots { get { return (Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIGAMELIST) as UIControllerGameList).slots.OfType<UIGameListSlotTournament>(); } }

	static UIRowTournamentRound popupRow { get { return popupOf<UIPopupEndRowTournament>().rowTournamentRound; } }

	/// <summary>
	/// From the row screen: play, take the first card as favourite, spin, answer the 7 questions
	/// right or wrong, and wait for the end-of-round popup to hand over to the row screen. Returns
	/// the popup's round title and its two scores (player, opponent) once both are shown.
	/// </summary>
	static string[] playRound(Play play, bool right)
	{
		// The play button may not exist yet while the row screen builds, so the wait also requires
		// it.
		play.until(() => play.at(UIManager.UIMENU.UIROWTOURNAMENT) && rowController.btnPlay != null);
		play.run("tap OnClickBtnPlay");
		play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
		play.run("tap OnClickBtnCategory1");
		// The second play tap is held back until three categories are listed.
		play.until(() => UIControllerQuestions.categories.Count == 3);
		play.run("tap OnClickBtnPlay");
		play.until(() => play.at(UIManager.UIMENU.UIQUESTIONS));
		UIControllerQuestions questions = Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIQUESTIONS) as UIControllerQuestions;
		UIViewQuestions view = questions.getView();
		for (int i = 0; i < 7; i++)
		{
			// Each tap waits until the previous answer is recorded (answers.Count == i) and the
			// buttons are interactable again, so no tap lands mid-transition.
			play.until(() => UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS && questions.answers.Count == i && view.btnAnswer1.button.interactable);
			int solution = questions.currentCard.question.getInt("right_answer");
			// Picks the first button from 1 to 4 whose match with the solution equals right. With
			// the solution on button 3, right gives 3 and wrong gives 1.
			int button = Enumerable.Range(1, 4).First(n => (view.getBtnAnswerById(n).indexAnswer == solution) == right);
			play.run("tap OnClickBtnAnswer" + button);
		}
		play.until(() => play.popup == UIManager.UIPOPUP.UIENDROWTOURNAMENT);
		// The row screen becomes the menu beneath the popup, so the scores are read while the
		// popup is still up.
		play.until(() => play.menu == UIManager.UIMENU.UIROWTOURNAMENT);
		// rightScore holds the player's score and leftScore the opponent's, giving title, player,
		// opponent.
		string[] shown = { popupRow.txtRound.text, popupRow.rightScore.label.text, popupRow.leftScore.label.text };
		// Waits up to 20 seconds for the popup to close and leave the row screen focused.
		play.until(() => play.popup == UIManager.UIPOPUP.NONE && play.at(UIManager.UIMENU.UIROWTOURNAMENT), 20f);
		return shown;
	}

	static UIControllerRowTournament rowController { get { return Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIROWTOURNAMENT) as UIControllerRowTournament; } }

	static List<UIRowTournamentRound> rows { get { return rowController.rounds; } }

	/// <summary>Gets the end-of-tournament popup's reward and waits for the game list.</summary>
	static void collect(Play play)
	{
		// OK is tapped only once the get-it button is active, so the reward is ready to collect.
		play.until(() => play.popup == UIManager.UIPOPUP.UIENDGAMETOURNAMENT && popupOf<UIPopupEndGameTournament>().btnGetIt.gameObject.activeSelf);
		play.run("tap OnClickBtnOK");
		play.until(() => play.popup == UIManager.UIPOPUP.NONE && play.at(UIManager.UIMENU.UIGAMELIST));
		// The list must also drop the tournament slot, showing the finished tournament is gone
		// from it.
		play.until(() => !tournamentSlots.Any());
	}

	[Fact]
	public void EnteringSpendsTheTicketAndWithoutOneThePayPopupShows()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			enter(play);
			Assert.True(play.at(UIManager.UIMENU.UIROWTOURNAMENT));
			// Entering spends the ticket, leaving zero.
			Assert.Equal(0, play.user.currency.getTicket());
			Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY, tournament.getState());
			play.until(() => rows.Count == 1 && rows[0].txtRound.text == "ROUND 1");

			// The same player ends it from elsewhere; the game starts again with no ticket left.
			AuthManager auth = Singleton<AuthManager>.Instance;
			// The finish call goes straight to the server with the session's identity id and
			// token; play.start then restarts the game so the client sees the ended tournament.
			play.call("tournament/finish", new Dictionary<string, string> { { "identity_id", auth.cognitoIdentity.getIdentityID() }, { "token", auth.cognitoIdentity.getToken() } });
			play.start();
			enter(play);
			Assert.Equal(UIManager.UIPOPUP.UITOURNAMENTPAY, play.popup);
			Assert.False(play.user.tournaments.inTournament());

			// Shown again, the screen still turns its light by one tween.
			play.until(() => Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UITOURNAMENTPAY).gameObject.activeInHierarchy);
			play.run("tap OnClickBtnOK");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);
			play.run("tap OnClickBtnBack");
			play.until(() => play.at(UIManager.UIMENU.UIGAMEMOD));
			play.run("tap OnClickBtnTournament");
			play.until(() => play.at(UIManager.UIMENU.UIGAMEMODTOURNAMENT));
			// DOKill returns how many tweens it killed on the FX transform. A result of 1 shows
			// that re-showing the screen does not stack a second light tween.
			Assert.Equal(1, (Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIGAMEMODTOURNAMENT) as UIViewGameModTournament).FX.transform.DOKill());
		}
	}

	[Fact]
	public void ARoundCountsOnTheServerAndShowsBothScores()
	{
		using (Play play = new Play())
		{
			play.signUp("bob@example.com", "secret1", "Bob");
			enter(play);
			string[] shown = playRound(play, true);
			TournamentGameUser round = play.user.tournaments.tournament.previousRounds.Single();
			// Seven right answers show 7 for the player; the opponent's shown score must match the
			// round kept on the model.
			Assert.Equal(new[] { "ROUND 1", "7", round.getOpponentScore().ToString() }, shown);
			Assert.Equal(7, round.getMyScore());
			// The tournament score counts won rounds. It reaches 1 only if the opponent scored
			// under 7; a tie leaves 0 and shows DRAW.
			Assert.Equal(round.getOpponentScore() < 7 ? 1 : 0, play.user.tournaments.tournament.getScore());
			play.until(() => rows.Count == 2);
			Assert.Equal(round.getOpponentScore() < 7 ? "WON" : "DRAW", rows[0].txtStatus.text);
			Assert.Equal("ROUND 2", rows[1].txtRound.text);
			Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY, tournament.getState());
		}
	}

	[Fact]
	public void LosingEveryLifeEndsItAndTheListSlotPaysOnce()
	{
		using (Play play = new Play())
		{
			play.signUp("cid@example.com", "secret1", "Cid");
			enter(play);
			int gold = play.user.currency.getGold();
			// Only round 1 is answered right and the rest wrong, so lives drain; the loop stops
			// once the state is FINISH.
			for (int i = 1; tournament.getState() != GameConfig.TOURNAMENT_USER_STATE.FINISH; i++)
			{
				// Guards against an endless loop: the test allows at most six rounds.
				Assert.True(i <= 6, "lives never ran out");
				Assert.Equal("ROUND " + i, playRound(play, i == 1)[0]);
			}
			int won = play.user.tournaments.tournament.getScore();
			Assert.Equal(0, play.user.tournaments.tournament.getLife());

			play.run("tap OnClickBtnBack");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST) && tournamentSlots.Any());
			Assert.Equal("FINISHED", tournamentSlots.Single().txtState.text);
			play.run("tap UIGameListSlotTournament(Clone).OnClickBtn");
			collect(play);
			// The reward is 10 gold per point of tournament score, so 1 won round adds 10, paid
			// once on collecting.
			Assert.Equal(gold + 10 * won, play.user.currency.getGold());
			Assert.False(play.user.tournaments.inTournament());
		}
	}

	[Fact]
	public void GivingUpFromTheRowScreenEndsIt()
	{
		using (Play play = new Play())
		{
			play.signUp("dan@example.com", "secret1", "Dan");
			enter(play);
			// Restarting brings back the game list, where the running tournament shows as a slot.
			play.start();
			play.until(() => tournamentSlots.Any());
			Assert.Equal("YOUR TURN", tournamentSlots.Single().txtState.text);
			play.run("tap UIGameListSlotTournament(Clone).OnClickBtn");
			play.until(() => play.at(UIManager.UIMENU.UIROWTOURNAMENT));
			play.run("tap OnClickBtnGiveUp");
			play.until(() => play.popup == UIManager.UIPOPUP.UIGIVEUP);
			// The same handler name is tapped again, now on the give-up popup, to confirm.
			play.run("tap OnClickBtnGiveUp");
			collect(play);
			Assert.False(play.user.tournaments.inTournament());
		}
	}

	static T parse<T>(string json) where T : DataObject, new()
	{
		// Single quotes become double quotes so test JSON can be written inline, which means no
		// value can hold a literal single quote.
		return DataObject.create<T>(Json.Deserialize(json.Replace('\'', '"')) as Dictionary<string, object>);
	}

	/// <summary>A round game where "me" is user 1 and has played when played is set.</summary>
	static TournamentGame game(bool played)
	{
		// user1's id matches the current user's id "me" set in the state test, so the first round
		// lists are the player's.
		return parse<TournamentGame>("{'user1':{'id':'me'},'user2':{'id':'bot'},'rounds':[{}],'roundsUser1':[{'answer_state':'" + (played ? "FINISHED" : "STARTED") + "'}],'roundsUser2':[{}]}");
	}

	[Fact]
	public void GetState_LivesThenLastRoundThenCategoryThenGame()
	{
		EngineHost.Reset();
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<UserManager>();
		managers.AddComponent<GameManager>();
		// The lambda builds a fresh current user from its arguments on each call; it first runs
		// after TournamentManager is added below.
		System.Func<int, int, int, TournamentGame, GameConfig.TOURNAMENT_USER_STATE> state = (life, score, category, current) =>
		{
			Singleton<UserManager>.Instance.currentUser = parse<User>("{'id':'me','tournaments':{'roundMaxUnlocked':5,'tournament':{'life':" + life + ",'score':" + score + ",'currentRound':{'index':1,'categoryId':" + category + "}}}}");
			tournament.currentGame = current;
			return tournament.getState();
		};
		managers.AddComponent<TournamentManager>();
		// No lives gives FINISH, and score 5 reaching roundMaxUnlocked 5 gives FINISH despite
		// lives. Category 0 gives SELECT_FAVORITE_CATEGORY. With category 3, no current game or an
		// already played game gives WAITING, and an unplayed game gives VIEW_RESULT.
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.FINISH, state(0, 1, 0, game(false)));
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.FINISH, state(2, 5, 0, game(false)));
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY, state(2, 4, 0, game(false)));
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.WAITING, state(2, 4, 3, null));
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.WAITING, state(2, 4, 3, game(true)));
		Assert.Equal(GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT, state(2, 4, 3, game(false)));
		// Resetting again removes these hand-built managers before the next test in the
		// collection.
		EngineHost.Reset();
	}

	/// <summary>
	/// Right 10, a right gambling joker +5, wrong or missing -2; perfect counts right answers
	/// against the questions of the player's own three categories (question 4 is in none).
	/// </summary>
	[Fact]
	public void RoundScoreAndPerfect_FollowTheSettingsAndTheOwnCategories()
	{
		EngineHost.Reset();
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<UICategoriesColor>();
		managers.AddComponent<GameManager>();
		string question = "{'data':{'id':N,'right_answer':2},'category':{'data':{'id':C}}}";
		// Each question's category equals its id except question 4, which gets category 5.
		string questions = string.Join(",", new[] { 1, 2, 3, 4 }.Select(n => question.Replace("N", n.ToString()).Replace("C", n == 4 ? "5" : n.ToString())));
		TournamentGame round = parse<TournamentGame>("{'settings':{'GSR':10,'GSJG':5,'GSW':-2},'questions':[" + questions + "],"
			+ "'rounds':[{'roundQuestions':[{'id':1},{'id':2},{'id':3},{'id':4}]}],"
			+ "'roundsUser1':[{'categories':[1,2,3],'roundQuestions':[{'id':1,'answer':2,'joker_gambling':1},{'id':2,'answer':2},{'id':3,'answer':1,'joker_gambling':1}]}],"
			+ "'roundsUser2':[{'categories':[1,2,3],'roundQuestions':[{'id':1,'answer':2},{'id':2,'answer':2},{'id':3,'answer':2}]}]}");
		// Player 1 scores question 1 right with joker 10+5, question 2 right 10, question 3 wrong
		// -2 with the joker adding nothing, and question 4 unanswered -2, for a total of 21.
		Assert.Equal(15 + 10 - 2 - 2, round.getLastRound().getScore(1));
		// Player 2 scores three right answers for 30 and the missing fourth for -2, a total of 28.
		Assert.Equal(30 - 2, round.getLastRound().getScore(2));
		Assert.False(round.getLastRound().isPerfect(1));
		// Player 2 is perfect despite missing question 4, because category 5 is outside its
		// categories; player 1 missed question 3, which is inside them.
		Assert.True(round.getLastRound().isPerfect(2));
		EngineHost.Reset();
	}
}
