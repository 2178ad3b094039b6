/*
 * Wraps the tournaments section, building its tournament entry on load and reading the highest
 * unlocked round.
 */
using System.Collections.Generic;

public class UserTournaments : DataObject {

    public UserTournament tournament;

    public UserTournaments() {
    
    }

    protected override void buildData() {
        base.buildData();
        Dictionary<string, object> jTournament = DictionaryUtils.getDictionary(data, "tournament");
        tournament = create<UserTournament>(jTournament);
    }

    public int getRoundMaxUnlocked() {
        return getInt("roundMaxUnlocked");
    }

    /// <summary>
    /// A score of 0 or more means the user is in a tournament; a negative score means not.
    /// </summary>
    public bool inTournament() {
        if (tournament.getScore() >= 0) {
            return true;
        }

        return false;
    }
}
