/*
 * Represents one tournament round as seen by the player. It holds the round index, game id,
 * category and both scores, plus the opponent built from the nested "opponent" dictionary. The
 * round result is derived by comparing the two stored scores.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentGameUser : TournamentGameObject {
    public UserTournamentOppenent opponent;

    public TournamentGameUser() {
        
    }

    protected override void buildData() {
        base.buildData();

        Dictionary<string, object> jsonOpponent = DictionaryUtils.getDictionary(data, "opponent");
        opponent = create<UserTournamentOppenent>(jsonOpponent);
    }

    /// <summary>
    /// An index of 0 makes the round count as absent, whatever the other fields hold.
    /// </summary>
    public override bool exist() {
        if(getIndex() == 0) {
            return false;
        }
        return true;
    }

    public override int getCategoryId() {
        return getInt("categoryId");
    }

    public int getIndex() {
        return getInt("index");
    }

    public string getGameId() {
        return getString("gameId");
    }

    public int getMyScore() {
        return getInt("myScore");
    }

    public int getOpponentScore() {
        return getInt("opponentScore");
    }

    public List<int> getAvailableCategories() {
        List<int> categories = new List<int>();
        // Entries are parsed from their text form, so numbers and numeric strings both work;
        // anything else makes int.Parse throw.
        foreach(object jDat in getList("availableCategories")) {
            categories.Add(int.Parse(jDat.ToString()));
        }
        return categories;
    }

    /// <summary>
    /// Example: myScore 3 against opponentScore 5 gives LOSE, and equal scores give DRAW.
    /// </summary>
    public GameConfig.TOURNAMENT_ROUND_STATE getState() {
        if(getMyScore() > getOpponentScore()) {
            return GameConfig.TOURNAMENT_ROUND_STATE.WIN;
        } else if(getMyScore() < getOpponentScore()) {
            return GameConfig.TOURNAMENT_ROUND_STATE.LOSE;
        } else if(getMyScore() == getOpponentScore()) {
            return GameConfig.TOURNAMENT_ROUND_STATE.DRAW;
        } else {
            return GameConfig.TOURNAMENT_ROUND_STATE.NONE;
        }
    }
}
