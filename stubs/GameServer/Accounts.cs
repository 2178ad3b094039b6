// Stand-in for the game's server: accounts (sign-up, email and Facebook login, cognito identities,
// updates, nickname search) and what they spend and earn (jokers, rewarded videos, the camembert,
// the voucher).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace QuizServer
{
	/// <summary>
	/// One player: the User shape the game reads, plus what only the server knows.
	/// </summary>
	internal class Account
	{
		public string id;
		public string password = "";
		public string identityId;
		/// <summary>
		/// The User shape: id, nickname, email, facebook_id, currencies, joker, profile, stats,
		/// tournaments, voucher, avatar, ads, achievements, devices, inapp.
		/// </summary>
		public Dictionary<string, object> user;
		public readonly List<Account> friends = new List<Account>();
		/// <summary>
		/// Rank points earned in the week numbered week (the weekly leaderboard).
		/// </summary>
		public int weekly;
		public int week;
		/// <summary>
		/// When the next rewarded video may be watched.
		/// </summary>
		public DateTime nextVideo;
		/// <summary>
		/// The current tournament's games, the last one being the current round's.
		/// </summary>
		public readonly List<Match> tournamentGames = new List<Match>();
		/// <summary>
		/// What the achievements count that no other record keeps: TOURNAMENT, JOKER, VOUCHER.
		/// </summary>
		public readonly Dictionary<string, int> counts = new Dictionary<string, int>();

		public string nickname
		{
			get { return (string)user["nickname"]; }
		}
	}

	public partial class GameServer
	{
		/// <summary>
		/// Camembert pieces that make a full camembert.
		/// </summary>
		const int CAMEMBERT_FULL = 6;
		/// <summary>
		/// Seconds to wait after a rewarded video before the next one.
		/// </summary>
		const int VIDEO_WAIT = 120;

		readonly List<Account> accounts = new List<Account>();
		public int voucherCodes = 100;
		readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
		int accountCount;

		void addAccountRoutes()
		{
			routes["account/create/email"] = createEmail;
			routes["account/login/email"] = loginEmail;
			routes["account/login/fb"] = loginFacebook;
			routes["account/refresh"] = call => userReply(call.me);
			routes["account/update"] = update;
			routes["account/search/nickname"] = searchNickname;
			routes["account/push/logout"] = call => userReply(call.me);
			routes["account/joker/use"] = useJoker;
			routes["account/ads"] = adsVideoReward;
			routes["account/camembert/use"] = useCamembert;
			routes["account/voucher"] = redeemVoucher;
		}

		Account newAccount()
		{
			Account account = blankAccount("user-" + (++accountCount));
			accounts.Add(account);
			return account;
		}

		/// <summary>
		/// An account with a new player's starting values.
		/// </summary>
		static Account blankAccount(string id)
		{
			Dictionary<string, object> categories = new Dictionary<string, object>();
			foreach (int category in CATEGORIES)
				categories["c_" + category] = Tree.obj("nbQuestionsRight", 0, "nbQuestionsWrong", 0);

			Account account = new Account();
			account.id = id;
			account.identityId = "local:" + Guid.NewGuid().ToString();
			account.user = Tree.obj(
				"id", account.id,
				"nickname", "",
				"email", "",
				"facebook_id", "",
				"devices", new List<object>(),
				"inapp", new List<object>(),
				"ads", Tree.obj("secondRemaining", 0),
				"avatar", Tree.obj("current", new List<object>(), "unlocked", new List<object>()),
				"achievements", Tree.obj("achievements", new List<object>()),
				"currencies", Tree.obj("gold", 20, "ticket", 1, "camembert", 0),
				"joker", Tree.obj("qty", 2, "limit", 2, "secondRemaining", 0),
				"profile", Tree.obj("rank", 0, "maxSlot", 5, "language", "en", "premium", 0),
				"stats", Tree.obj("nbGameWin", 0, "nbGameLose", 0, "nbGameGiveUp", 0, "nbRoundWin", 0, "nbRoundDraw", 0,
					"nbRoundLose", 0, "nbRoundLongestGame", 0, "nbQuestionsRight", 0, "nbQuestionsWrong", 0, "categories", categories),
				"tournaments", Tree.obj("roundMaxUnlocked", TOURNAMENT_ROUNDS, "tournament", noTournament()),
				"voucher", Tree.obj("progress", 0, "code", "", "codeValue", 0));
			return account;
		}

		/// <summary>
		/// The User shape, with the wait before the next video and the leaderboard positions filled
		/// in; {} for nobody.
		/// </summary>
		Dictionary<string, object> userJson(Account account)
		{
			if (account == null)
				return new Dictionary<string, object>();
			Tree.set(account.user, "achievements/achievements", achievements(account));
			Tree.set(account.user, "ads/secondRemaining", Math.Max(0, (int)Math.Ceiling((account.nextVideo - DateTime.Now).TotalSeconds)));
			foreach (string board in new[] { LEADERBOARD_ALL, LEADERBOARD_WEEKLY })
			{
				List<Account> standing = standings(board);
				Tree.set(account.user, "profile/leaderboard-" + board, standing.IndexOf(account) + 1);
				Tree.set(account.user, "profile/leaderboard-" + board + "-count", standing.Count);
			}
			return account.user;
		}

		Dictionary<string, object> userReply(Account account)
		{
			return Tree.obj("user", userJson(account));
		}

		/// <summary>
		/// A fresh token for the account's cognito identity; earlier tokens stay valid.
		/// </summary>
		Dictionary<string, object> login(Account account)
		{
			string token = Guid.NewGuid().ToString("N");
			tokens[token] = account;
			return Tree.obj("user", userJson(account), "cognito", Tree.obj("IdentityId", account.identityId, "Token", token));
		}

		Account findEmail(string email)
		{
			return accounts.Find(a => string.Equals((string)a.user["email"], email, StringComparison.OrdinalIgnoreCase));
		}

		Account findId(string id)
		{
			return accounts.Find(a => a.id == id);
		}

		Dictionary<string, object> createEmail(Call call)
		{
			string email = call.text("email").Trim();
			string password = call.text("password");
			if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				throw new Refusal("INVALID_EMAIL");
			if (password.Length < 6)
				throw new Refusal("INVALID_PASSWORD");
			if (findEmail(email) != null)
				throw new Refusal("EMAIL_ALREADY_EXIST");

			Account account = newAccount();
			account.user["email"] = email;
			account.password = password;
			return login(account);
		}

		Dictionary<string, object> loginEmail(Call call)
		{
			if (call.text("email").Trim() == "")
				throw new Refusal("MISSING_EMAIL");
			if (call.text("password") == "")
				throw new Refusal("MISSING_PASSWORD");
			Account account = findEmail(call.text("email").Trim());
			if (account == null || account.password != call.text("password"))
				throw new Refusal("INVALID_LOGIN_OR_PASSWORD");
			return login(account);
		}

		/// <summary>
		/// Finds the account of the Facebook user, or opens one for it.
		/// </summary>
		Dictionary<string, object> loginFacebook(Call call)
		{
			string facebookId = call.text("facebook_id");
			if (facebookId == "")
				throw new Refusal("MISSING_DATA_FB");
			if (call.text("token_fb") == "")
				throw new Refusal("MISSING_TOKEN_FB");

			Account account = accounts.Find(a => (string)a.user["facebook_id"] == facebookId);
			if (account == null)
			{
				account = newAccount();
				account.user["facebook_id"] = facebookId;
			}
			return login(account);
		}

		/// <summary>
		/// data[KEY]=VALUE for the keys a player may change: nickname, password and
		/// profile/language (a slash is a nested path). Every key is checked before any is stored.
		/// </summary>
		Dictionary<string, object> update(Call call)
		{
			Dictionary<string, string> data = call.map("data");
			string nickname;
			if (data.TryGetValue("nickname", out nickname))
			{
				nickname = nickname.Trim();
				if (nickname == "")
					throw new Refusal("NICKNAME_NEEDED");
				if (accounts.Exists(a => a != call.me && string.Equals(a.nickname, nickname, StringComparison.OrdinalIgnoreCase)))
					throw new Refusal("NICKNAME_ALREADY_EXIST");
				call.me.user["nickname"] = nickname;
			}
			string value;
			if (data.TryGetValue("password", out value) && value != "")
				call.me.password = value;
			if (data.TryGetValue("profile/language", out value) && value != "")
				Tree.set(call.me.user, "profile/language", value);
			return userReply(call.me);
		}

		Dictionary<string, object> searchNickname(Call call)
		{
			string nickname = call.text("nickname").Trim();
			if (nickname == "")
				throw new Refusal("MISSING_NICKNAME");
			Account found = accounts.Find(a => string.Equals(a.nickname, nickname, StringComparison.OrdinalIgnoreCase));
			if (found == null)
				throw new Refusal("USER_NOT_FOUND");
			return userReply(found);
		}

		/// <summary>
		/// A joker (50/50 or more time) costs the app settings' joker gold.
		/// </summary>
		Dictionary<string, object> useJoker(Call call)
		{
			int cost = config("account_joker_gold_cost");
			if (Tree.number(call.me.user, "currencies/gold") < cost)
				throw new Refusal("JOKER_NOT_AVAILABLE");
			Tree.add(call.me.user, "currencies/gold", -cost);
			call.me.counts["JOKER"] = call.me.counts.GetValueOrDefault("JOKER") + 1;
			return userReply(call.me);
		}

		/// <summary>
		/// A watched video gives the app settings' gold, then a wait before the next one.
		/// </summary>
		Dictionary<string, object> adsVideoReward(Call call)
		{
			if (DateTime.Now < call.me.nextVideo)
				throw new Refusal("VIDEO_NOT_AVAILABLE");
			call.me.nextVideo = DateTime.Now.AddSeconds(VIDEO_WAIT);
			int gold = config("account_ads_video_reward_gold");
			Tree.add(call.me.user, "currencies/gold", gold);
			return Tree.obj("user", userJson(call.me), "reward", reward(gold, 0, 0, 0));
		}

		/// <summary>
		/// A full camembert turns into the app settings' gold and tickets.
		/// </summary>
		Dictionary<string, object> useCamembert(Call call)
		{
			if (Tree.number(call.me.user, "currencies/camembert") < CAMEMBERT_FULL)
				throw new Refusal("CAMEMBERT_NOT_FULL");
			int gold = config("account_camembert_use_gold");
			int ticket = config("account_camembert_use_ticket");
			Tree.add(call.me.user, "currencies/camembert", -CAMEMBERT_FULL);
			Tree.add(call.me.user, "currencies/gold", gold);
			Tree.add(call.me.user, "currencies/ticket", ticket);
			return Tree.obj("user", userJson(call.me), "reward", reward(gold, 0, 0, ticket));
		}

		/// <summary>
		/// Medals (voucher progress, one a match won) turn into a discount code: 25 medals give
		/// 25 %, 10 give 20 %, while the shop's stock of codes (voucherCodes) lasts. With fewer medals,
		/// a code already handed out or no code left, the user comes back as is.
		/// </summary>
		Dictionary<string, object> redeemVoucher(Call call)
		{
			Dictionary<string, object> user = call.me.user;
			int progress = Tree.number(user, "voucher/progress");
			int spent = progress >= 25 ? 25 : progress >= 10 ? 10 : 0;
			if ((string)Tree.get(user, "voucher/code") == "" && spent > 0 && voucherCodes > 0)
			{
				voucherCodes--;
				Tree.add(user, "voucher/progress", -spent);
				Tree.set(user, "voucher/codeValue", spent == 25 ? 25 : 20);
				call.me.counts["VOUCHER"] = call.me.counts.GetValueOrDefault("VOUCHER") + 1;
				Tree.set(user, "voucher/code", "QUIZ-" + random.Next(0x100000, 0xFFFFFF).ToString("X6", CultureInfo.InvariantCulture));
			}
			return userReply(call.me);
		}

		/// <summary>
		/// The UserReward shape; a match's reward adds gameType and gameUserState.
		/// </summary>
		static Dictionary<string, object> reward(int gold, int camembert, int rank, int ticket)
		{
			return Tree.obj("gold", gold, "camembert", camembert, "rank", rank, "ticket", ticket, "joker", 0,
				"customizations", new List<object>(), "unlockRound", 0);
		}

		/// <summary>
		/// Rank never drops below 0; the change also counts for this week's leaderboard.
		/// </summary>
		void addRank(Account account, int delta)
		{
			int rank = Tree.number(account.user, "profile/rank");
			int change = Math.Max(0, rank + delta) - rank;
			Tree.set(account.user, "profile/rank", rank + change);
			account.weekly = Math.Max(0, weeklyPoints(account) + change);
		}
	}
}
