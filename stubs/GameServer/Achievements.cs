// Stand-in for the game's server: achievements. Each class is FAMILY_GOAL; its value is counted from
// the player's record and it is finished once the value reaches the goal.
using System.Collections.Generic;
using System.Linq;

namespace QuizServer
{
	public partial class GameServer
	{
		/// <summary>
		/// The families: what each counts, its name and its description ({0}: the goal).
		/// </summary>
		static readonly Dictionary<string, string[]> ACHIEVEMENT_FAMILIES = new Dictionary<string, string[]>
		{
			{ "GAME_PLAYED", new[] { "Player", "Play {0} games" } },
			{ "GAME_WIN", new[] { "Winner", "Win {0} games" } },
			{ "ROUND_WIN", new[] { "Round winner", "Win {0} rounds" } },
			{ "QUESTION_RIGHT", new[] { "Know-it-all", "Answer {0} questions right" } },
			{ "DEFY", new[] { "Challenger", "Challenge {0} players" } },
			{ "FRIEND", new[] { "Friendly", "Have {0} friends" } },
			{ "TOURNAMENT", new[] { "Contender", "Enter {0} tournaments" } },
			{ "JOKER", new[] { "Joker", "Use {0} jokers" } },
			{ "VOUCHER", new[] { "Saver", "Redeem {0} vouchers" } },
		};

		static readonly int[][] ACHIEVEMENT_GOALS =
		{
			new[] { 1, 50, 250 }, new[] { 1, 10, 25, 50, 100, 250 }, new[] { 10, 50, 250, 1000 }, new[] { 100, 500, 1000, 5000 },
			new[] { 1, 10 }, new[] { 1, 10 }, new[] { 1, 10 }, new[] { 1, 50 }, new[] { 1, 5 }
		};

		int achievementValue(Account account, string family)
		{
			switch (family)
			{
				case "GAME_PLAYED": return Tree.number(account.user, "stats/nbGameWin") + Tree.number(account.user, "stats/nbGameLose") + Tree.number(account.user, "stats/nbGameGiveUp");
				case "GAME_WIN": return Tree.number(account.user, "stats/nbGameWin");
				case "ROUND_WIN": return Tree.number(account.user, "stats/nbRoundWin");
				case "QUESTION_RIGHT": return Tree.number(account.user, "stats/nbQuestionsRight");
				case "DEFY": return matches.Count(m => m.type == "DEFY" && m.seatOf(account) == 0);
				case "FRIEND": return account.friends.Count;
				default: return account.counts.GetValueOrDefault(family);
			}
		}

		/// <summary>
		/// The UserAchievement shapes of every achievement, in the trophy cabinet's order.
		/// </summary>
		List<object> achievements(Account account)
		{
			return Tree.list(ACHIEVEMENT_FAMILIES.Zip(ACHIEVEMENT_GOALS).SelectMany(family => family.Second.Select(goal => Tree.obj(
				"class", family.First.Key + "_" + goal, "name", family.First.Value[0], "description", string.Format(family.First.Value[1], goal),
				"value", achievementValue(account, family.First.Key), "goal", goal))));
		}
	}
}
