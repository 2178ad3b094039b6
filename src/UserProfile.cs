/// <summary>
/// Reads profile values from the data map: rank, language, slot limit, premium flag and leaderboard
/// positions.
/// </summary>
public class UserProfile : DataObject {

    public UserProfile() {
    
    }

	public int getRank() {
		return getInt("rank");
	}

    public string getLanguage() {
        return getString("language");
    }

	public int getMaxSlot() {
		return getInt("maxSlot");
	}

	/// <summary>
	/// Only a stored 1 counts as premium; 0, 2 or any other number does not.
	/// </summary>
	public bool hasPremium() {
		if(getInt("premium") == 1)
			return true;
		return false;
	}

	/// <summary>
	/// Each leaderboard (all, daily, monthly, weekly) has an index getter and a matching count
	/// getter, each reading its own key.
	/// </summary>
	public int getIndexLeaderboardAll() {
		return getInt("leaderboard-all");
	}

	public int getIndexLeaderboardAllCount() {
		return getInt("leaderboard-all-count");
	}

	public int getIndexLeaderboardDaily() {
		return getInt("leaderboard-daily");
	}
	
	public int getIndexLeaderboardDailyCount() {
		return getInt("leaderboard-daily-count");
	}

	public int getIndexLeaderboardMonthly() {
		return getInt("leaderboard-monthly");
	}
	
	public int getIndexLeaderboardMonthlyCount() {
		return getInt("leaderboard-monthly-count");
	}

	public int getIndexLeaderboardWeekly() {
		return getInt("leaderboard-weekly");
	}
	
	public int getIndexLeaderboardWeeklyCount() {
		return getInt("leaderboard-weekly-count");
	}


}
