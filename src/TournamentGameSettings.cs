/*
 * Wraps the game's settings dictionary and exposes round time, score values and joker time by
 * reading short keys; TournamentGameRound.getScore reads the three score getters once per
 * question.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentGameSettings : DataObject
{
    public static TournamentGameSettings create(Dictionary<string, object> jData)
    {
        TournamentGameSettings r = new TournamentGameSettings();

        r.data = jData;

        return r;
    }

    public float getRoundTime()
    {
        return getFloat("GRT");
    }

    public int getScoreRight()
    {
        return getInt("GSR");
    }

    public int getScoreJokerGambling()
    {
        return getInt("GSJG");
    }

    public int getScoreWrong()
    {
        return getInt("GSW");
    }

    public float getJokerTimeSecond()
    {
        return getFloat("GJTS");
    }
}
