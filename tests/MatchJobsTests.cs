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
		play.until(() => play.at(UIManager.UIMENU.UIQUESTIONS) && UIControllerQuestions.currentState == UIControllerQuestions.STATE.QUESTIONS && q.btnAnswer1.button.interactable);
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
}
