// Stand-in for the game's server: friends lists and the leaderboards ("all": rank; "weekly": rank
// points earned this week).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuizServer
{
	public partial class GameServer
	{
		const string LEADERBOARD_ALL = "all";
		const string LEADERBOARD_WEEKLY = "weekly";

		void addSocialRoutes()
		{
			routes["account/friend/get"] = call => friendsReply(call.me);
			routes["account/friend/add"] = addFriend;
			routes["account/friend/remove"] = removeFriend;
			routes["leaderboard/top"] = leaderboardTop;
			routes["leaderboard/range"] = leaderboardRange;
		}

		Dictionary<string, object> friendsReply(Account account)
		{
			return Tree.obj("user", userJson(account), "friends", Tree.list(account.friends.Select(userJson)));
		}

		Dictionary<string, object> addFriend(Call call)
		{
			if (call.text("user_id") == call.me.id)
				throw new Refusal("FRIEND_CANT_ADD_MYSELF");
			Account friend = findId(call.text("user_id"));
			if (friend == null)
				throw new Refusal("MISSING_USER");
			if (call.me.friends.Contains(friend))
				throw new Refusal("FRIEND_ALREADY_IN_FRIENDLIST");
			call.me.friends.Add(friend);
			return friendsReply(call.me);
		}

		Dictionary<string, object> removeFriend(Call call)
		{
			call.me.friends.RemoveAll(a => a.id == call.text("user_id"));
			return friendsReply(call.me);
		}

		/// <summary>
		/// This week's rank points (weeks as ISO weeks; a new week starts from 0).
		/// </summary>
		static int weeklyPoints(Account account)
		{
			DateTime now = DateTime.Now;
			int week = ISOWeek.GetYear(now) * 100 + ISOWeek.GetWeekOfYear(now);
			if (account.week != week)
			{
				account.week = week;
				account.weekly = 0;
			}
			return account.weekly;
		}

		static int boardScore(Account account, string board)
		{
			return board == LEADERBOARD_WEEKLY ? weeklyPoints(account) : Tree.number(account.user, "profile/rank");
		}

		/// <summary>
		/// The players with a nickname, best first; ties keep the order of sign-up.
		/// </summary>
		List<Account> standings(string board)
		{
			return accounts.Where(a => a.nickname != "").OrderByDescending(a => boardScore(a, board)).ToList();
		}

		/// <summary>
		/// The board named by the field leaderboard, and the count in field nb.
		/// </summary>
		List<Account> board(Call call, string missingCount)
		{
			if (call.text("leaderboard") != LEADERBOARD_ALL && call.text("leaderboard") != LEADERBOARD_WEEKLY)
				throw new Refusal("MISSING_LEADERBOARD_TYPE");
			if (call.number("nb") <= 0)
				throw new Refusal(missingCount);
			return standings(call.text("leaderboard"));
		}

		/// <summary>
		/// LeaderboardRanking shapes for the standing's positions from first (0-based) on, count of them.
		/// </summary>
		Dictionary<string, object> rankings(List<Account> standing, int first, int count, string board)
		{
			return Tree.obj("rankings", Tree.list(standing.Skip(first).Take(count).Select((a, i) =>
				Tree.obj("ranking", first + i + 1, "score", boardScore(a, board), "user", userJson(a)))));
		}

		Dictionary<string, object> leaderboardTop(Call call)
		{
			return rankings(board(call, "MISSING_NB_TOP"), 0, call.number("nb"), call.text("leaderboard"));
		}

		/// <summary>
		/// The caller's position with nb positions on each side (none if the caller is not ranked).
		/// </summary>
		Dictionary<string, object> leaderboardRange(Call call)
		{
			List<Account> standing = board(call, "MISSING_NB_RANGE");
			int position = standing.IndexOf(call.me);
			if (position < 0)
				return rankings(standing, 0, 0, call.text("leaderboard"));
			int first = Math.Max(0, position - call.number("nb"));
			return rankings(standing, first, position + call.number("nb") + 1 - first, call.text("leaderboard"));
		}
	}
}
