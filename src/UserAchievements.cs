/*
 * Turns the achievements list in the data map into UserAchievement objects and finds one by its
 * class.
 */
using System.Collections.Generic;

public class UserAchievements : DataObject {

    public List<UserAchievement> achievements = new List<UserAchievement>();

    public UserAchievements() {
    
    }

    /// <summary>
    /// Entries are appended to the existing list, one for each element of the achievements array.
    /// </summary>
    protected override void buildData() {
        base.buildData();
        List<object> achievementList = DictionaryUtils.getList(data, "achievements");
        foreach (object achievementObj in achievementList) {
            Dictionary<string, object> jAchievement = achievementObj as Dictionary<string, object>;
            achievements.Add(DataObject.create<UserAchievement>(jAchievement));
        }
    }

    /// <summary>
    /// Returns the first match, or null when no entry has that class.
    /// </summary>
    public UserAchievement getAchievementByClass(string className) {
        foreach (UserAchievement achievement in achievements) {
            if (achievement.getClass() == className) {
                return achievement;
            }
        }

        return null;
    }

}
