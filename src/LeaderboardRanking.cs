/*
 * A leaderboard entry that exposes rank and score from its data; buildData turns the nested "user"
 * dictionary into a User object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardRanking : DataObject {
    public User user;

    public LeaderboardRanking() {

    }

    protected override void buildData() {
        base.buildData();

        Dictionary<string, object> jsonUser = getDictionary("user");
        user = create<User>(jsonUser);
    }

    public int getRanking() {
        return getInt("ranking");
    }

    public int getScore() {
        return getInt("score");
    }

    
}
