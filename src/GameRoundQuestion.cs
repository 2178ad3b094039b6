/*
 * Represents one question slot in a round. It holds the question id and, after mergeData, each
 * player's answer and joker flag under user_1_ or user_2_ prefixes. The question content is
 * resolved lazily by id from the linked game's pool, and the answer checks compare against it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameRoundQuestion : DataObject {

    public Game linkedGame;

    public GameRoundQuestion() {

    }

    public static GameRoundQuestion create(Dictionary<string, object> jData, Game _linkedGame) {
        GameRoundQuestion obj = new GameRoundQuestion();
        obj.data = jData;
        obj.linkedGame = _linkedGame;
        return obj;
    }

    /// <summary>
    /// The id key is skipped so the slot keeps its own id, while every other key gains the prefix,
    /// for example answer becomes user_2_answer.
    /// </summary>
    public void mergeData(string prefix, DataObject obj) {
        foreach(KeyValuePair<string, object> item in obj.data)
        {
            if(item.Key == "id") continue;
            this.data.Add(prefix+item.Key, item.Value);
        }
    }

    public Question getQuestion() {
        return this.linkedGame.getQuestionById(this.getId());
    }

    public bool isRight(int indexUser) {
        // The stored answer is compared with right_answer of the question found by id in the game
        // pool.
        if(getInt("user_" + indexUser.ToString() + "_answer") == getQuestion().getInt("right_answer")) {
            return true;
        }
        return false;
    }

    public int getUserAnswer(int indexUser) {
        return (getInt("user_" + indexUser.ToString() + "_answer"));
    }

    public bool isWrong(int indexUser) {
        return !isRight(indexUser);
    }

    public bool hasUsedJokerGambling(int indexUser) {
        if(getInt("user_" + indexUser.ToString() + "_joker_gambling") == 1) {
            return true;
        }
        return false;
    }
}
