/// <summary>
/// Holds one achievement's progress and labels. isFinish is true once value reaches goal, so a
/// value of 5 with a goal of 5 counts as finished and 4 of 5 does not.
/// </summary>
public class UserAchievement : DataObject {

    public UserAchievement() {
    
    }

    public int getValue() {
        return getInt("value");
    }

    public int getGoal() {
        return getInt("goal");
    }

    public string getClass() {
        return getString("class");
    }
  
    public string getName() {
        return getString("name");
    }

    public string getDescription() {
        return getString("description");
    }

    public bool isFinish() {
        if (getValue() >= getGoal())
            return true;
        return false;
    }

}
