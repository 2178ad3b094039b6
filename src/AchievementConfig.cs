using System.Collections.Generic;

/// <summary>
/// Every achievement, in trophy-cabinet order (cases of 3, 6, 4, 4, 6 and 4 trophies). The id is
/// the class the server gives the matching UserAchievement; it is also the store id on the
/// platforms, and the unlocked image is the trophy sprite's name.
/// </summary>
public static class AchievementConfig
{
	public static List<AchievementObject> achievements = create (
		"GAME_PLAYED_1", "GAME_PLAYED_50", "GAME_PLAYED_250",
		"GAME_WIN_1", "GAME_WIN_10", "GAME_WIN_25", "GAME_WIN_50", "GAME_WIN_100", "GAME_WIN_250",
		"ROUND_WIN_10", "ROUND_WIN_50", "ROUND_WIN_250", "ROUND_WIN_1000",
		"QUESTION_RIGHT_100", "QUESTION_RIGHT_500", "QUESTION_RIGHT_1000", "QUESTION_RIGHT_5000",
		"DEFY_1", "DEFY_10", "FRIEND_1", "FRIEND_10", "TOURNAMENT_1", "TOURNAMENT_10",
		"JOKER_1", "JOKER_50", "VOUCHER_1", "VOUCHER_5");

	static List<AchievementObject> create(params string[] ids)
	{
		List<AchievementObject> list = new List<AchievementObject> ();
		foreach (string id in ids)
			list.Add (new AchievementObject ().setId (id).setImgLocked ("trophy_locked").setImgUnlocked ("trophy_" + id.ToLower ()).setAndroidId (id));

		return list;
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public static AchievementObject getAchievement(string id)
	{
		foreach (AchievementObject achievement in achievements)
			if (achievement.id == id)
				return achievement;

		return null;
	}
}
