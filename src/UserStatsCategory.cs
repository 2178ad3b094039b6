/// <summary>
/// Reads one category's right and wrong answer counts plus its id, which UserStats sets from the
/// category key.
/// </summary>
public class UserStatsCategory : DataObject {

	public UserStatsCategory() {
	
	}

    public int getIdCategory() {
        return getInt("id");
    }

	public int getNbQuestionsRight() {
		return getInt("nbQuestionsRight");
	}

	public int getNbQuestionsWrong() {
		return getInt("nbQuestionsWrong");
	}

}
