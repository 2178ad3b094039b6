using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// The ranking, friends, trophies, statistics, voucher, video, camembert, shop, credits and quit jobs,
/// then the server rules they rest on.
[Collection("Engine")]
public class SocialJobsTests
{
	static T view<T>() where T : UIView
	{
		return (T)Singleton<UIManager>.Instance.getView(Enum.Parse<UIManager.UIMENU>("UI" + typeof(T).Name.Substring(6).ToUpperInvariant()));
	}

	/// The signed-in player's fields for calls straight through the server.
	static Dictionary<string, string> me()
	{
		CognitoIdentity cognito = Singleton<AuthManager>.Instance.cognitoIdentity;
		return new Dictionary<string, string> { { "identity_id", cognito.getIdentityID() }, { "token", cognito.getToken() } };
	}

	static string id(Play play, Dictionary<string, string> who)
	{
		return (string)((Dictionary<string, object>)play.call("account/refresh", who)["user"])["id"];
	}

	/// A challenge played through the server: the winner answers every question right, the loser every one wrong; both collect.
	static void win(Play play, Dictionary<string, string> winner, Dictionary<string, string> loser)
	{
		Dictionary<string, object> game = (Dictionary<string, object>)play.call("game/new", winner, "opponent_id", id(play, loser))["game"];
		string gameId = (string)game["id"];
		play.call("game/defy/accept", loser, "game_id", gameId);
		while ((string)game["state"] != "FINISHED")
		{
			foreach (Dictionary<string, string> player in new[] { winner, loser })
			{
				List<object> rounds = (List<object>)game["rounds"];
				string category = ((List<object>)((Dictionary<string, object>)rounds[rounds.Count - 1])["availableCategories"])[0].ToString();
				game = (Dictionary<string, object>)play.call("game/select/favorite/category", player, "game_id", gameId, "favorite_category_id", category)["game"];
				List<string> fields = new List<string> { "game_id", gameId };
				foreach (Dictionary<string, object> question in ((List<object>)game["questions"]).Cast<Dictionary<string, object>>().Select(q => (Dictionary<string, object>)q["data"]))
				{
					long right = (long)question["right_answer"];
					fields.AddRange(new[] { "answers[" + question["id"] + "]", (player == winner ? right : right % 4 + 1).ToString() });
				}
				game = (Dictionary<string, object>)play.call("game/answer/questions", player, fields.ToArray())["game"];
			}
		}
		play.call("game/finish", winner, "game_id", gameId);
		play.call("game/finish", loser, "game_id", gameId);
	}

	[Fact]
	public void RankingShowsTheTopThenThePlayersOwnRowOutsideIt()
	{
		using (Play play = new Play())
		{
			for (int i = 1; i <= 11; i++)
				play.player("p" + i + "@example.com", "P" + i);
			play.signUp("ann@example.com", "secret1", "Ann");
			List<UIViewRankingSlot> slots = view<UIViewRanking>().slotsRank;
			foreach (string tap in new[] { "tap OnClickBtnRanking", "tap OnClickBtnLocal" })
			{
				play.run(tap);
				play.until(() => slots[5].gameObject.activeSelf);
				Assert.Equal(new[] { "P1", "P2", "P3" }, slots.Take(3).Select(slot => slot.txtNickname.text));
				Assert.True(view<UIViewRanking>().dot.activeSelf);
				Assert.Equal("#11 P11 #12 Ann", slots[4].txtRank.text + " " + slots[4].txtNickname.text + " " + slots[5].txtRank.text + " " + slots[5].txtNickname.text);
				Assert.False(slots[6].gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void FriendsAreAddedFromSearchAndRowScoreThenChallengedAndRemoved()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob"), cid = play.player("cid@example.com", "Cid");
			play.signUp("ann@example.com", "secret1", "Ann");
			play.run("tap OnClickBtnNewGame", "tap OnClickBtnSearch", "type searchInput bob", "tap OnClickBtnSearch");
			play.until(() => view<UIViewGameModMPSearch>().btnFound.gameObject.activeSelf);
			play.run("tap OnClickBtnAddFriend", "tap OnClickBtnAccept");
			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES) && Singleton<UserFriendManager>.Instance.friends.Count == 1);
			play.call("game/defy/decline", bob, "game_id", Singleton<GameManager>.Instance.currentGame.getId());

			play.call("game/new", cid, "opponent_id", play.user.getId());
			play.start();
			play.until(() => play.serverInfo != null);
			play.run("tap OnClickBtn1");
			play.until(() => play.at(UIManager.UIMENU.UIROWSCORE));
			play.run("tap OnClickBtnAddFriend", "tap OnClickBtnAccept");
			play.until(() => Singleton<UserFriendManager>.Instance.friends.Count == 2);

			play.run("tap OnClickBtnFriends");
			Transform list = view<UIViewFriendsList>().FriendContainer;
			play.until(() => list.childCount == 2);
			Assert.Equal("Bob 0 pts", list.GetChild(0).Find("Name").GetComponent<Text>().text + " " + list.GetChild(0).Find("ScoreText").GetComponent<Text>().text);
			play.run("tap OnClickBtnNextFriend", "tap OnClickBtnPrevFriend");
			play.frames(10);
			play.run("tap OnClickBtnDefy");
			play.until(() => play.at(UIManager.UIMENU.UICATEGORIES));
			Assert.Equal("Bob", Singleton<GameManager>.Instance.currentGame.getOpponent().getNickname());

			play.run("tap OnClickBtnFriends", "tap OnClickBtnNextFriend");
			play.frames(10);
			play.run("tap OnClickBtnRemove");
			Assert.Equal(UIManager.UIPOPUP.UIFRIENDREQUEST, play.popup);
			play.run("tap OnClickBtnAccept");
			play.until(() => list.childCount == 1 && play.popup == UIManager.UIPOPUP.NONE);
			Assert.Equal("Bob", list.GetChild(0).Find("Name").GetComponent<Text>().text);
		}
	}

	[Fact]
	public void TrophiesShowTheAchievementsAndAnUnlockedOne()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob");
			play.signUp("ann@example.com", "secret1", "Ann");
			play.call("account/friend/add", me(), "user_id", id(play, bob));
			play.start();
			List<UIViewTrophiesSocle> trophies = view<UIViewTrophies>().trophies;
			play.until(() => trophies.Count == 27);
			play.run("tap OnClickBtnTrophies");
			Assert.Equal(Color.white, trophies[19].imgTrophy.color);
			Assert.NotEqual(Color.white, trophies[20].imgTrophy.color);
			play.run("tap OnClickBtnTrophy 20");
			UIPopupTrophyView popup = (UIPopupTrophyView)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UITROPHYVIEW);
			Assert.Equal(UIManager.UIPOPUP.UITROPHYVIEW, play.popup);
			Assert.Equal("Friendly: Have 1 friends", popup.txtTitle.text + ": " + popup.txtDescription.text);
			Assert.False(popup.txtProgression.gameObject.activeSelf);

			// A second app-ready rebuilds the six cases from the top.
			UIControllerTrophies controller = (UIControllerTrophies)Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UITROPHIES);
			Singleton<UIManager>.Instance.dispatchAppIsReady();
			Assert.Equal(6, controller.cases.Count);
			Assert.Equal(-162f, controller.cases[0].transform.localPosition.y);
		}
	}

	[Fact]
	public void StatisticsCountTheMatchesPlayed()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob");
			play.signUp("ann@example.com", "secret1", "Ann");
			win(play, me(), bob);
			win(play, bob, me());
			play.start();
			play.run("tap OnClickBtnStatistics");
			UIViewStatistics statistics = view<UIViewStatistics>();
			Assert.Equal("2 1 (50%) 1 (50%) 28 14 (50%) 14 (50%)", string.Join(" ", new[] { statistics.txtGames, statistics.txtGamesWin, statistics.txtGamesLose,
				statistics.txtQuestions, statistics.txtQuestionsRight, statistics.txtQuestionsWrong }.Select(text => text.text)));
			Assert.Equal(2 + 2, play.user.stats.getNbRoundWin() + play.user.stats.getNbRoundLose());
			int right = statistics.CategoryContainerList.Sum(container => int.Parse(container.Find("Stat").GetComponent<Text>().text.TrimEnd('%')) > 0 ? 1 : 0);
			Assert.Equal(play.user.stats.categoryStats.Count(category => category.getNbQuestionsRight() > 0), right);
		}
	}

	[Fact]
	public void RedeemShowsTheMessageWithoutCodeThenTheCode()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob");
			play.signUp("ann@example.com", "secret1", "Ann");
			for (int i = 0; i < 10; i++)
				win(play, me(), bob);
			play.start();
			play.server.voucherCodes = 0;
			play.run("tap OnClickBtnGift");
			UIViewRedeem redeem = view<UIViewRedeem>();
			Assert.Equal("10", redeem.MetalsText.text);
			play.run("tap OnClickBtnRedeem", "tap OnClickBtnGet");
			play.until(() => play.serverInfo != null);
			Assert.Equal(": No voucher code is available yet.", play.serverInfo);

			play.server.voucherCodes = 1;
			play.run("tap OnClickBtn1", "tap OnClickBtnRedeem", "tap OnClickBtnGet");
			play.until(() => redeem.ContainerCongratulation.activeSelf);
			Assert.StartsWith("QUIZ-", redeem.TxtCode.text);
			Assert.Equal("20 %", redeem.PercentText.text);
		}
	}

	[Fact]
	public void RewardedVideoOpensThePopupWhoseButtonClaimsTheGold()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			play.run("tap OnClickBtnWatchVideo");
			play.until(() => play.popup == UIManager.UIPOPUP.UIADSVIDEOREWARD);
			UIPopupAdsVideoReward popup = (UIPopupAdsVideoReward)Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIADSVIDEOREWARD);
			Assert.Equal("5", popup.reward1.label.text);
			Assert.Equal(20, play.user.currency.getGold());
			play.run("tap OnClickBtnOK");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);
			Assert.Equal("25", popup.lblGold.label.text);
			Assert.Equal(25, play.user.currency.getGold());
		}
	}

	[Fact]
	public void FullCamembertGivesItsRewardThroughTheServer()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob");
			play.signUp("ann@example.com", "secret1", "Ann");
			for (int i = 0; i < 6; i++)
				win(play, me(), bob);
			TaskAccountCamembertUse task = Singleton<UserCurrencyManager>.Instance.useCamembert();
			play.until(() => task.request.reward != null);
			Assert.Equal("100 1 0", task.request.reward.getGold() + " " + task.request.reward.getTicket() + " " + task.request.user.currency.getCamembert());
			Assert.Equal(20 + 6 * 10 + 100, task.request.user.currency.getGold());

			Error refused = null;
			task = Singleton<UserCurrencyManager>.Instance.useCamembert();
			task.onTaskFailed += (sender, failure) => refused = failure;
			play.until(() => refused != null);
			Assert.Equal("CAMEMBERT_NOT_FULL", refused.name);
		}
	}

	[Fact]
	public void PremiumAndRestoreAnswerUnpaid()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			play.run("tap OnClickBtnSettings", "tap OnClickBtnPrenium", "tap OnClickBtnGet");
			Assert.Equal("Shop: The purchase failed.", play.serverInfo);
			play.run("tap OnClickBtn1", "tap OnClickBtnOK", "tap OnClickBtnIAP");
			Assert.Equal("Shop: Your purchases could not be restored.", play.serverInfo);
			Assert.False(play.user.profile.hasPremium());
		}
	}

	[Fact]
	public void CreditsLinksAreLoggedAndQuitEndsTheProgram()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			TextWriter stderr = Console.Error;
			StringWriter log = new StringWriter();
			Console.SetError(log);
			play.run("tap OnClickBtnSettings", "tap OnClickBtnCredits", "tap OpenQuatetroWebsite", "tap OpenTinyWebsite", "tap OnClickBtnOK");
			Console.SetError(stderr);
			Assert.Contains("http://publisher.example/", log.ToString());
			Assert.Contains("http://studio-one.example/", log.ToString());
			play.run("tap OnClickBtnBack", "key Escape");
			Assert.Equal(UIManager.UIPOPUP.UIQUITGAME, play.popup);
			play.run("tap OnClickButtonQuit");
			Assert.True(EngineHost.quitRequested);
		}
	}

	[Fact]
	public void SearchOffersNeitherYourselfNorAFriend()
	{
		using (Play play = new Play())
		{
			Dictionary<string, string> bob = play.player("bob@example.com", "Bob");
			play.signUp("ann@example.com", "secret1", "Ann");
			Assert.Equal("FRIEND_CANT_ADD_MYSELF", error(play, "account/friend/add", me(), "user_id", play.user.getId()));
			play.call("account/friend/add", me(), "user_id", id(play, bob));
			Assert.Equal("FRIEND_ALREADY_IN_FRIENDLIST", error(play, "account/friend/add", me(), "user_id", id(play, bob)));
			play.run("tap OnClickBtnFriends", "tap OnClickBtnBack", "tap OnClickBtnNewGame", "tap OnClickBtnSearch");
			foreach (string nickname in new[] { "ann", "bob" })
			{
				play.run("type searchInput " + nickname, "tap OnClickBtnSearch");
				play.until(() => view<UIViewGameModMPSearch>().btnSearch.button.interactable);
				Assert.False(view<UIViewGameModMPSearch>().btnFound.gameObject.activeSelf);
			}
		}
	}

	/// The error name a server call as that player answers with.
	static string error(Play play, string uri, Dictionary<string, string> who, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>(who);
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return ((Dictionary<string, object>)play.server.Handle(uri, form)["error"]).Keys.First();
	}

	[Fact]
	public void JokerNeedsGoldAndRangeSurroundsThePlayer()
	{
		using (Play play = new Play())
		{
			List<Dictionary<string, string>> players = Enumerable.Range(1, 5).Select(i => play.player("p" + i + "@example.com", "P" + i)).ToList();
			for (int i = 0; i < 20; i++)
				play.call("account/joker/use", players[0]);
			Assert.Equal("JOKER_NOT_AVAILABLE", error(play, "account/joker/use", players[0]));

			Func<int, string> around = i => string.Join(",", ((List<object>)play.call("leaderboard/range", players[i], "leaderboard", "all", "nb", "1")["rankings"])
				.Select(ranking => ((Dictionary<string, object>)ranking)["ranking"]));
			Assert.Equal("2,3,4", around(2));
			Assert.Equal("1,2", around(0));
			Assert.Equal("4,5", around(4));
			Assert.Equal("MISSING_NB_RANGE", error(play, "leaderboard/range", players[0], "leaderboard", "all"));
		}
	}
}
