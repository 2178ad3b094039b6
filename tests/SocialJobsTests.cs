/*
 * Runs the social and shop screens from end to end. Each test builds a Play, registers other
 * players through the server, signs the UI player up, then taps through a screen and compares what
 * it shows with the server's state. Most setup done through the server goes through win, which
 * plays a whole challenge between two identity forms. The last test checks the server's rules
 * directly through error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UIManager;
using Fields = System.Collections.Generic.Dictionary<string, string>;
using Json = System.Collections.Generic.Dictionary<string, object>;

/// The ranking, friends, trophies, statistics, voucher, video, camembert, shop, credits and quit jobs, then the rules they rest on.
[Collection("Engine")]
public class SocialJobsTests
{
	static UIManager ui => Singleton<UIManager>.Instance;

	/// <summary>
	/// Finds a view's menu id by dropping the six-letter UIView prefix: UIViewRanking gives
	/// UIRANKING, and UIViewGameModMPSearch gives UIGAMEMODMPSEARCH.
	/// </summary>
	static T view<T>() where T : UIView => (T)ui.getView(Enum.Parse<UIMENU>("UI" + typeof(T).Name.Substring(6).ToUpperInvariant()));

	static T popup<T>(UIPOPUP id) where T : UIPopup => (T)ui.getPopup(id);

	static void signUp(Play play) => play.signUp("ann@x.io", "secret1", "Ann");

	static string text(Transform parent, string child) => parent.Find(child).GetComponent<Text>().text;

	/// The signed-in player's fields for calls straight through the server.
	static Fields me() => new Fields { { "identity_id", cognito.getIdentityID() }, { "token", cognito.getToken() } };

	static CognitoIdentity cognito => AuthManager.Instance.cognitoIdentity;

	static string id(Play play, Fields who) => (string)((Json)play.call("account/refresh", who)["user"])["id"];

	static string error(Play play, string uri, Fields who, params string[] fields)
	{
		// Copies the form so the extra pairs stay local. The reply has to hold an error, because
		// its first key is the name returned.
		Fields form = new Fields(who);
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return ((Json)play.server.Handle(uri, form)["error"]).Keys.First();
	}

	/// A challenge played through the server: the winner answers every question right, the loser every one wrong; both collect.
	static void win(Play play, Fields winner, Fields loser)
	{
		// The winner challenges the loser by id, and the loser accepts so that turns can begin.
		Json game = (Json)play.call("game/new", winner, "opponent_id", id(play, loser))["game"];
		string gameId = (string)game["id"];
		play.call("game/defy/accept", loser, "game_id", gameId);
		// Players take turns until the server reports FINISHED, each choosing the last round's
		// first offered category.
		while ((string)game["state"] != "FINISHED")
		{
			foreach (Fields player in new[] { winner, loser })
			{
				List<object> rounds = (List<object>)game["rounds"];
				string category = ((List<object>)((Json)rounds[rounds.Count - 1])["availableCategories"])[0].ToString();
				game = (Json)play.call("game/select/favorite/category", player, "game_id", gameId, "favorite_category_id", category)["game"];
				List<string> fields = new List<string> { "game_id", gameId };
				// The loser answers right_answer % 4 + 1, which is always wrong for answers 1 to
				// 4: 3 gives 4, and 4 gives 1.
				foreach (Json question in ((List<object>)game["questions"]).Select(q => (Json)((Json)q)["data"]))
					fields.AddRange(new[] { "answers[" + question["id"] + "]", (player == winner ? (long)question["right_answer"] : (long)question["right_answer"] % 4 + 1).ToString() });
				game = (Json)play.call("game/answer/questions", player, fields.ToArray())["game"];
			}
		}
		play.call("game/finish", winner, "game_id", gameId);
		play.call("game/finish", loser, "game_id", gameId);
	}

	[Fact]
	public void RankingShowsTheTopThenThePlayersOwnRowOutsideIt()
	{
		using Play play = new Play();
		// Eleven players registered before the UI player make that player twelfth, outside the top
		// of the list.
		for (int i = 1; i <= 11; i++)
			play.player("p" + i + "@x.io", "P" + i);
		signUp(play);
		List<UIViewRankingSlot> slots = view<UIViewRanking>().slotsRank;
		UIControllerRanking ranking = (UIControllerRanking)ui.getController(UIMENU.UIRANKING);
		foreach (string tap in new[] { "tap OnClickBtnRanking", "tap OnClickBtnLocal" })
		{
			play.run(tap);
			// Both the global and the weekly list show the top three and a dot, then ranks 11 and
			// 12 with the player last, while slot 6 stays hidden.
			play.until(() => ranking.rankings.Count == 7 && slots[5].gameObject.activeSelf);
			Assert.Equal("P1 P2 P3", string.Join(" ", slots.Take(3).Select(slot => slot.txtNickname.text)));
			Assert.True(view<UIViewRanking>().dot.activeSelf);
			Assert.Equal("#11 P11 #12 Ann", string.Join(" ", slots.Skip(4).Take(2).Select(slot => slot.txtRank.text + " " + slot.txtNickname.text)));
			Assert.False(slots[6].gameObject.activeSelf);
		}

		// Back to the global list and again to the weekly one before either comes in: only the last is kept.
		Commands.tap("OnClickBtnWorld");
		Commands.tap("OnClickBtnLocal");
		play.until(() => ranking.rankings.Count == 7 && slots[5].gameObject.activeSelf);
		// The pause and the extra frames give the earlier request time to answer, so a late reply
		// would show up as a changed count.
		System.Threading.Thread.Sleep(300);
		play.frames(10);
		Assert.Equal(7, ranking.rankings.Count);
	}

	[Fact]
	public void FriendsAreAddedFromSearchAndRowScoreThenChallengedAndRemoved()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob"), cid = play.player("cid@x.io", "Cid");
		signUp(play);
		// Searches for the second player's nickname, then adds them as a friend and accepts the
		// confirmation.
		play.run("tap OnClickBtnNewGame", "tap OnClickBtnQuickGame", "tap OnClickBtnSearch", "type searchInput bob", "tap OnClickBtnSearch");
		play.until(() => view<UIViewGameModMPSearch>().btnFound.gameObject.activeSelf);
		play.run("tap OnClickBtnAddFriend", "tap OnClickBtnAccept");
		play.until(() => play.at(UIMENU.UICATEGORIES) && UserFriendManager.Instance.friends.Count == 1);
		// The search also started a challenge, which is declined here so it does not stay open.
		play.call("game/defy/decline", bob, "game_id", GameManager.Instance.currentGame.getId());

		// A challenge from the third player arrives on start. Accepting it opens its row score,
		// where that player becomes the second friend.
		play.call("game/new", cid, "opponent_id", play.user.getId());
		play.start();
		play.until(() => play.serverInfo != null);
		play.run("tap OnClickBtn1");
		play.until(() => play.at(UIMENU.UIROWSCORE));
		play.run("tap OnClickBtnAddFriend", "tap OnClickBtnAccept");
		play.until(() => UserFriendManager.Instance.friends.Count == 2);

		play.run("tap OnClickBtnFriends");
		Transform list = view<UIViewFriendsList>().FriendContainer;
		play.until(() => list.childCount == 2);
		Assert.Equal("Bob 0 pts", text(list.GetChild(0), "Name") + " " + text(list.GetChild(0), "ScoreText"));
		// Moving to the next friend and back, followed by a few frames, leaves the first friend
		// selected for the challenge.
		play.run("tap OnClickBtnNextFriend", "tap OnClickBtnPrevFriend");
		play.frames(10);
		play.run("tap OnClickBtnDefy");
		play.until(() => play.at(UIMENU.UICATEGORIES));
		Assert.Equal("Bob", GameManager.Instance.currentGame.getOpponent().getNickname());

		play.run("tap OnClickBtnFriends", "tap OnClickBtnNextFriend");
		play.frames(10);
		// Removing a friend asks for confirmation first, and accepting it leaves only the first
		// friend.
		play.run("tap OnClickBtnRemove");
		Assert.Equal(UIPOPUP.UIFRIENDREQUEST, play.popup);
		play.run("tap OnClickBtnAccept");
		play.until(() => list.childCount == 1 && play.popup == UIPOPUP.NONE);
		Assert.Equal("Bob", text(list.GetChild(0), "Name"));
	}

	[Fact]
	public void FriendsListShownAgainHoldsANewFriendAndHidesChallengeWhereAMatchIsOpen()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob"), cid = play.player("cid@x.io", "Cid");
		signUp(play);
		play.call("account/friend/add", me(), "user_id", id(play, bob));
		play.run("tap OnClickBtnFriends");
		Transform list = view<UIViewFriendsList>().FriendContainer;
		play.until(() => list.childCount == 1);

		play.call("account/friend/add", me(), "user_id", id(play, cid));
		// An open game with the third player has to hide that friend's challenge button once the
		// list is shown again after a refresh.
		play.call("game/new", me(), "opponent_id", id(play, cid));
		play.run("tap UIMainMenu.OnClickBtnBack", "tap OnClickBtnRefresh");
		play.until(() => play.at(UIMENU.UIGAMELIST) && UserManager.Instance.currentGames.Count == 1);
		play.run("tap OnClickBtnFriends");
		play.until(() => list.childCount == 2);
		Assert.Equal("Bob True Cid False", string.Join(" ", Enumerable.Range(0, 2).Select(i => text(list.GetChild(i), "Name") + " " + list.GetChild(i).Find("BtnChallenge").gameObject.activeSelf)));
	}

	[Fact]
	public void TrophiesShowTheAchievementsAndAnUnlockedOne()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob");
		signUp(play);
		play.call("account/friend/add", me(), "user_id", id(play, bob));
		play.start();
		List<UIViewTrophiesSocle> trophies = view<UIViewTrophies>().trophies;
		// The friend added above unlocks the one-friend achievement, which trophy 20 shows, and
		// its popup hides the progression text.
		play.until(() => trophies.Count == 27);
		play.run("tap OnClickBtnTrophies");
		Assert.Equal(Color.white, trophies[19].imgTrophy.color);
		Assert.NotEqual(Color.white, trophies[20].imgTrophy.color);
		play.run("tap OnClickBtnTrophy 20");
		UIPopupTrophyView trophy = popup<UIPopupTrophyView>(UIPOPUP.UITROPHYVIEW);
		Assert.Equal(UIPOPUP.UITROPHYVIEW, play.popup);
		Assert.Equal("Friendly: Have 1 friends", trophy.txtTitle.text + ": " + trophy.txtDescription.text);
		Assert.False(trophy.txtProgression.gameObject.activeSelf);

		// A second app-ready rebuilds the six cases from the top.
		UIControllerTrophies controller = (UIControllerTrophies)ui.getController(UIMENU.UITROPHIES);
		// Rebuilding replaces the cases instead of adding to them, so the count stays at six.
		ui.dispatchAppIsReady();
		Assert.Equal(6, controller.cases.Count);
		Assert.Equal(-162f, controller.cases[0].transform.localPosition.y);

		// The saved unlock reaches the platform's engine again; a reset forgets it, so a new unlock saves only itself.
		AchievementLibrary library = AchievementLibrary.Instance;
		Recorder engine = new Recorder();
		library.engine = engine;
		// checkAchievements passes each saved unlock to the engine, which here is only the
		// one-friend achievement.
		library.checkAchievements();
		Assert.Equal(new[] { "FRIEND_1" }, engine.ids);
		// After resetAll only the later DEFY_1 unlock is saved, so init reloads just that one.
		library.resetAll();
		library.unlock(AchievementConfig.getAchievement("DEFY_1"));
		library.init();
		Assert.Equal(new[] { "DEFY_1" }, library.unlockedAchievements.getUnlockedAchievements());
	}

	/// <summary>
	/// Records, in order, the id of each achievement that unlock receives.
	/// </summary>
	class Recorder : AchievementEngine
	{
		public List<string> ids = new List<string>();
		public override void unlock(AchievementObject achievement) => ids.Add(achievement.id);
	}

	[Fact]
	public void StatisticsCountTheMatchesPlayed()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob");
		signUp(play);
		win(play, me(), bob);
		win(play, bob, me());
		play.start();
		play.run("tap OnClickBtnStatistics");
		UIViewStatistics stats = view<UIViewStatistics>();
		// Each match has two rounds of seven questions, so two matches give 28 questions: 14 right
		// in the win and 14 wrong in the loss, with 2 rounds won and 2 lost.
		Assert.Equal("2 1 (50%) 1 (50%) 28 14 (50%) 14 (50%)", string.Join(" ", new[] { stats.txtGames, stats.txtGamesWin, stats.txtGamesLose, stats.txtQuestions, stats.txtQuestionsRight, stats.txtQuestionsWrong }.Select(t => t.text)));
		Assert.Equal("2 2", play.user.stats.getNbRoundWin() + " " + play.user.stats.getNbRoundLose());
		// The number of category slots showing a non-zero percentage has to equal the number of
		// categories with right answers.
		Assert.Equal(play.user.stats.categoryStats.Count(category => category.getNbQuestionsRight() > 0), stats.CategoryContainerList.Count(slot => text(slot, "Stat") != "0%"));
	}

	[Fact]
	public void RedeemShowsTheMessageWithoutCodeThenTheCode()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob");
		signUp(play);
		// Ten wins give the 10 metals that the redeem screen shows.
		for (int i = 0; i < 10; i++)
			win(play, me(), bob);
		play.start();
		// voucherCodes sets how many codes the server can hand out: none at first, then one.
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
		// Checks the code's first five characters and the 20 % reward.
		Assert.Equal("QUIZ- 20 %", redeem.TxtCode.text.Substring(0, 5) + " " + redeem.PercentText.text);
	}

	[Fact]
	public void RewardedVideoOpensThePopupWhoseButtonClaimsTheGold()
	{
		using Play play = new Play();
		signUp(play);
		play.run("tap OnClickBtnWatchVideo");
		play.until(() => play.popup == UIPOPUP.UIADSVIDEOREWARD);
		UIPopupAdsVideoReward reward = popup<UIPopupAdsVideoReward>(UIPOPUP.UIADSVIDEOREWARD);
		// The popup offers 5 gold on top of the starting 20, and OK claims it, which gives 25.
		Assert.Equal("5 20", reward.reward1.label.text + " " + play.user.currency.getGold());
		play.run("tap OnClickBtnOK");
		play.until(() => play.popup == UIPOPUP.NONE);
		Assert.Equal("25 25", reward.lblGold.label.text + " " + play.user.currency.getGold());
	}

	[Fact]
	public void FullCamembertGivesItsRewardThroughTheServer()
	{
		using Play play = new Play();
		Fields bob = play.player("bob@x.io", "Bob");
		signUp(play);
		// CAMEMBERT_FULL wins fill the camembert, so its popup appears on start. OK spends it for
		// gold, leaving the camembert at 0 and gold at 180.
		for (int i = 0; i < UserCurrencyManager.CAMEMBERT_FULL; i++)
			win(play, me(), bob);
		play.start();
		play.until(() => play.popup == UIPOPUP.UICHEESECOMPLETE && Commands.openPopup().gameObject.activeSelf);
		play.run("tap OnClickBtnOK");
		play.until(() => play.popup == UIPOPUP.NONE);
		UserCurrency currency = play.user.currency;
		Assert.Equal("0 180 180", currency.getCamembert() + " " + currency.getGold() + " " + popup<UIPopupCheeseComplete>(UIPOPUP.UICHEESECOMPLETE).lblGold.label.text);

		Error refused = null;
		// Using it again while it is empty fails through the task's failure event with
		// CAMEMBERT_NOT_FULL.
		UserCurrencyManager.Instance.useCamembert().onTaskFailed += (sender, failure) => refused = failure;
		play.until(() => refused != null);
		Assert.Equal("CAMEMBERT_NOT_FULL", refused.name);
	}

	[Fact]
	public void PremiumAndRestoreAnswerUnpaid()
	{
		using Play play = new Play();
		signUp(play);
		// Neither the purchase nor the restore is paid for, so both report failure and premium
		// stays off.
		play.run("tap OnClickBtnSettings", "tap OnClickBtnPrenium", "tap OnClickBtnGet");
		Assert.Equal("Shop: The purchase failed.", play.serverInfo);
		play.run("tap OnClickBtn1", "tap OnClickBtnOK", "tap OnClickBtnIAP");
		Assert.Equal("Shop: Your purchases could not be restored.", play.serverInfo);
		Assert.False(play.user.profile.hasPremium());
	}

	[Fact]
	public void CreditsLinksAreLoggedAndQuitEndsTheProgram()
	{
		using Play play = new Play();
		signUp(play);
		// Opened links are written to the error stream, which is captured here and restored before
		// the asserts.
		TextWriter stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		play.run("tap OnClickBtnSettings", "tap OnClickBtnCredits", "tap OpenQuatetroWebsite", "tap OpenTinyWebsite", "tap OnClickBtnOK");
		Console.SetError(stderr);
		Assert.Contains("OpenURL: http://publisher.example/\n", log.ToString());
		Assert.Contains("OpenURL: http://studio-one.example/", log.ToString());
		// Escape on the home screen opens the quit popup, and confirming it sets
		// EngineHost.quitRequested.
		play.run("tap OnClickBtnBack", "key Escape");
		Assert.Equal(UIPOPUP.UIQUITGAME, play.popup);
		play.run("tap OnClickButtonQuit");
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void FriendsJokerAndRangeRules()
	{
		using Play play = new Play();
		List<Fields> players = Enumerable.Range(1, 5).Select(i => play.player("p" + i + "@x.io", "P" + i)).ToList();
		// Adding oneself and adding the same friend twice are both refused.
		Assert.Equal("FRIEND_CANT_ADD_MYSELF", error(play, "account/friend/add", players[0], "user_id", id(play, players[0])));
		play.call("account/friend/add", players[0], "user_id", id(play, players[1]));
		Assert.Equal("FRIEND_ALREADY_IN_FRIENDLIST", error(play, "account/friend/add", players[0], "user_id", id(play, players[1])));

		// Twenty joker uses are accepted, and the next one is refused.
		for (int i = 0; i < 20; i++)
			play.call("account/joker/use", players[0]);
		Assert.Equal("JOKER_NOT_AVAILABLE", error(play, "account/joker/use", players[0]));

		// nb 1 asks for one rank on either side, cut off at the ends: rank 1 gives 1,2, rank 3
		// gives 2,3,4 and rank 5 gives 4,5. Without nb the call is refused.
		Func<int, string> around = i => string.Join(",", ((List<object>)play.call("leaderboard/range", players[i], "leaderboard", "all", "nb", "1")["rankings"]).Select(r => ((Json)r)["ranking"]));
		Assert.Equal("1,2 2,3,4 4,5", around(0) + " " + around(2) + " " + around(4));
		Assert.Equal("MISSING_NB_RANGE", error(play, "leaderboard/range", players[0], "leaderboard", "all"));
	}
}
