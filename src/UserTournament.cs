/*
 * Builds a tournament entry from the data map: the earlier rounds as a list and the current round,
 * each a TournamentGameUser, plus score and life.
 */
using System.Collections.Generic;

public class UserTournament  : DataObject {

    public TournamentGameUser currentRound;
    public List<TournamentGameUser> previousRounds = new List<TournamentGameUser>();

    public UserTournament() {
    
    }

    protected override void buildData() {
        base.buildData();
        List<object> jPreviousRounds = DictionaryUtils.getList(data, "previousRounds");
        foreach (object obj in jPreviousRounds) {
            Dictionary<string, object> jPreviousRound = obj as Dictionary<string,object>;
            previousRounds.Add(create<TournamentGameUser>(jPreviousRound));
        }

        Dictionary<string, object> jCurrentRound = DictionaryUtils.getDictionary(data, "currentRound");
        currentRound = create<TournamentGameUser>(jCurrentRound);
    }

    public int getScore() {
        return getInt("score");
    }

    public int getLife() {
        return getInt("life");
    }

    /// <summary>
    /// Prefers the current round when it exists and has a game id. Otherwise it picks the earlier
    /// round with the highest index, so indices 1, 3 and 2 give 3 and ties keep the first. It
    /// returns null when no index is above 0.
    /// </summary>
    public TournamentGameUser getLastTournamentUser() {
        if (currentRound.exist() && currentRound.getGameId() != string.Empty) {
            return currentRound;
        }

        TournamentGameUser returnValue = null;
        int index = 0;
        foreach (TournamentGameUser tournamentGameUser in previousRounds) {
            if (tournamentGameUser.getIndex() > index) {
                returnValue = tournamentGameUser;
                index = tournamentGameUser.getIndex();
            }
        }

        return returnValue;
    }

}
