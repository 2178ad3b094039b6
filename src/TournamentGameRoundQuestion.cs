/*
 * Holds one question's per-player results in a data dictionary and resolves the question itself
 * through the linked game by id; answers and joker use are read from keys user_<n>_answer and
 * user_<n>_joker_gambling.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentGameRoundQuestion : DataObject
{
    public TournamentGame linkedGame;

    public static TournamentGameRoundQuestion create(Dictionary<string, object> jData, TournamentGame _linkedGame)
    {
        TournamentGameRoundQuestion r = new TournamentGameRoundQuestion();

        r.data = jData;

        r.linkedGame = _linkedGame;

        return r;
    }

    /// <summary>
    /// Copies obj.data under prefix+key but skips id, so the unprefixed id used by getQuestion
    /// stays unchanged; a key already present makes Add throw.
    /// </summary>
    public void mergeData(string prefix, DataObject obj)
    {
        foreach (KeyValuePair<string, object> dataPair in obj.data)
        {
            if (dataPair.Key == "id")
            {
            }
            else
            {
                data.Add(prefix + dataPair.Key, dataPair.Value);
            }
        }
    }

    public Question getQuestion()
    {
        return linkedGame.getQuestionById(getId());
    }

    /// <summary>
    /// Compares the player's stored answer with right_answer on the question fetched from the
    /// linked game.
    /// </summary>
    public bool isRight(int indexUser)
    {
        if (getInt("user_" + indexUser.ToString() + "_answer") == getQuestion().getInt("right_answer"))
        {
            return true;
        }

        return false;
    }

    public int getUserAnswer(int indexUser)
    {
        return getInt("user_" + indexUser.ToString() + "_answer");
    }

    public bool isWrong(int indexUser)
    {
        return !isRight(indexUser);
    }

    public bool hasUsedJokerGambling(int indexUser)
    {
        if (getInt("user_" + indexUser.ToString() + "_joker_gambling") == 1)
        {
            return true;
        }

        return false;
    }
}
