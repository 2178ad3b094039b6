/*
 * Read-only view over the game's settings dictionary. Each getter reads one short key from data as
 * an int or a float at the moment it is called, so nothing is cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameSettings : DataObject {

    public GameSettings() {

    }

    public static GameSettings create(Dictionary<string, object> jData) {
        GameSettings obj = new GameSettings();
        obj.data = jData;
        return obj;
    }

    public int getRoundGiveUpTime() {
        return getInt("GRGT");
    }
    /// <summary>
    /// Number of won rounds at which Game.isFinihed ends the match.
    /// </summary>
    public int getWinNbRound() {
        return getInt("GWNR");
    }
    public float getRoundTime() {
        return getFloat("GRT");
    }
    public float getRoundBonusTime() {
        return getFloat("GRBT");
    }
    public int getScoreRight() {
        return getInt("GSR");
    }
    public int getScoreJokerGambling() {
        return getInt("GSJG");
    }
    public int getScoreWrong() {
        return getInt("GSW");
    }
    public float getJokerTimeSecond() {
        return getFloat("GJTS");
    }
}
