/*
 * Reads a reward: gold, camembert, rank, ticket and joker amounts, the unlocked customizations and
 * round, and the game type and result it came from.
 */
using System.Collections.Generic;
using Facebook.Unity;

public class UserReward : DataObject {

	public UserReward() {
	
	}

    public int getGold() {
        return getInt("gold");
    }

	public int getCamembert() {
		return getInt("camembert");
	}

	public int getRank() {
		return getInt("rank");
	}

    public int getTicket() {
        return getInt("ticket");
    }

    public int getJoker() {
        return getInt("joker");
    }

    /// <summary>
    /// Any string other than NORMAL or DEFY, including a missing one, maps to NORMAL.
    /// </summary>
    public GameConfig.GAME_TYPE getGameType() {
        switch (getString("gameType")) {
            case "NORMAL" : return GameConfig.GAME_TYPE.NORMAL;
            case "DEFY" : return GameConfig.GAME_TYPE.DEFY;
        }
        return GameConfig.GAME_TYPE.NORMAL;
    }

    /// <summary>
    /// Unknown or missing result strings fall back to LOSE, so only the four listed names map as
    /// written.
    /// </summary>
    public GameConfig.GAME_USER_STATE getVictoryState() {
        switch (getString("gameUserState")) {
            case "WIN" : return GameConfig.GAME_USER_STATE.WIN;
            case "LOSE" : return GameConfig.GAME_USER_STATE.LOSE;
            case "WIN_GIVE_UP": return GameConfig.GAME_USER_STATE.WIN_GIVE_UP;
            case "LOSE_GIVE_UP": return GameConfig.GAME_USER_STATE.LOSE_GIVE_UP;
        }
        return GameConfig.GAME_USER_STATE.LOSE;
    }

	public List<string> getCustomizations() {
		return getListString("customizations");
	}

	public int getUnlockRound() {
		return getInt("unlockRound");
	}

}
