/*
 * Holds a user's game, round and question counters, plus per-category stats built from the
 * categories map.
 */
using System.Collections.Generic;

public class UserStats : DataObject {

    public List<UserStatsCategory> categoryStats = new List<UserStatsCategory>();

    public UserStats() {
    
    }

    protected override void buildData() {
        base.buildData();
        // Keys longer than two characters carry the id after their first two characters, so a key
        // "ab12" gives id 12. Shorter keys are skipped, and a remainder that is not a number makes
        // int.Parse throw.
        Dictionary<string, object> jCategoryStats = DictionaryUtils.getDictionary(data, "categories");
        foreach (KeyValuePair<string, object> pairObj in jCategoryStats) {
            Dictionary<string, object> jCategory = pairObj.Value as Dictionary<string, object>;
            UserStatsCategory categoryStats = create<UserStatsCategory>(jCategory);
            if (pairObj.Key.Length <= 2) {
                continue;
            }
            int id = int.Parse(pairObj.Key.Substring(2));
            categoryStats.data.Add("id", id);
            this.categoryStats.Add(categoryStats);
           
        }
    }

    /// <summary>
    /// Never returns null: a missing id gets a new, empty entry holding just that id, and that
    /// entry is not added to the list.
    /// </summary>
    public UserStatsCategory getStatCategory(int id) {
        foreach (UserStatsCategory category in categoryStats) {
            if (category.getId() == id) {
                return category;
            }
        }
        UserStatsCategory default_category = new UserStatsCategory();
        default_category.data.Add("id", id);
        return default_category;
    }

	public int getNbGameWin() {
		return getInt("nbGameWin");
	}

	/// <summary>
	/// Losses count give-ups too. With 3 wins, 2 losses and 1 give-up, lose is 3 and total is 6,
	/// while finished, which leaves out give-ups, is 5.
	/// </summary>
	public int getNbGameLose() {
		return getInt("nbGameLose") +getInt("nbGameGiveUp");
	}

	public int getNbGameTotal() {
		return getNbGameLose()+getNbGameWin();
	}

	public int getNbGameFinished() {
		return getNbGameWin()+getInt("nbGameLose");
	}

	public int getNbRoundLongestGame() {
		return getInt("nbRoundLongestGame");
	}

	public int getNbRoundWin() {
		return getInt("nbRoundWin");
	}

	public int getNbRoundDraw() {
		return getInt("nbRoundDraw");
	}

	public int getNbRoundLose() {
		return getInt("nbRoundLose");
	}

	public int getNbQuestionsRight() {
		return getInt("nbQuestionsRight");
	}
	
	public int getNbQuestionsWrong() {
		return getInt("nbQuestionsWrong");
	}
}
