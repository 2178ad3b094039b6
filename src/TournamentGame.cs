/*
 * Represents a two-player tournament match built like Game. onCreated makes the two users.
 * buildData rebuilds the settings, the ordered rounds, each player's per-round data and the shared
 * question pool, which rounds resolve through the link they keep to this object. Unlike Game, the
 * score comes from the last round alone, the state string alone decides whether the match is over,
 * and no creation date or expiry is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentGame : TournamentGameObject {
    public TournamentGameSettings settings;

    public User user1 = new User();
    public User user2 = new User();

    public TournamentGame() {

    }

    protected override void onCreated() {
        base.onCreated();

        Dictionary<string, object> jsonUser1 = getDictionary("user1");
        this.user1 = create<User>(jsonUser1);

        Dictionary<string, object> jsonUser2 = getDictionary("user2");
        this.user2 = create<User>(jsonUser2);
    }

    /// <summary>
    /// Reapplies the updated data and rebuilds rounds and questions, so earlier references to those
    /// lists become stale.
    /// </summary>
    public void update(DynamoGame obj) {
        this.updateData(obj.toData());
        this.buildData();
    }

    public List<TournamentGameRound> rounds = new List<TournamentGameRound>();
    protected override void buildData() {
        base.buildData();

        settings = TournamentGameSettings.create(getDictionary("settings"));
        List<object> jsonRounds = getList("rounds");
        rounds = new List<TournamentGameRound>();
        int n = 0;
        foreach(object jDat in jsonRounds) {
            Dictionary<string, object> jsonRound = jDat as Dictionary<string, object>;
            TournamentGameRound round = TournamentGameRound.create(jsonRound, this);

            // index is the round's position in the list, starting at 0.
            round.index = n;
            this.rounds.Add(round);
            n++;
        }

        // Player lists are merged into rounds by position under user_1_ and user_2_ prefixes.
        // Extra entries are ignored, and a shorter list leaves later rounds without that player's
        // data.
        List<object> jsonRoundsUser1 = getList("roundsUser1");
        List<object> jsonRoundsUser2 = getList("roundsUser2");
        n = 0;
        foreach(TournamentGameRound round in this.rounds) {
            if(jsonRoundsUser1.Count > n) {
                Dictionary<string,object> jsonRoundUser1 = jsonRoundsUser1[n] as Dictionary<string,object>;
                DataObject roundUser = create<DataObject>(jsonRoundUser1);
                round.mergeData("user_1_", roundUser);
            }

            if(jsonRoundsUser2.Count > n) {
               Dictionary<string,object> jsonRoundUser2 = jsonRoundsUser2[n] as Dictionary<string,object>;
                DataObject roundUser = create<DataObject>(jsonRoundUser2);
                round.mergeData("user_2_", roundUser); 
            }
            
            n++;
        }

        List<object> jsonQuestions = DictionaryUtils.getList(this.data, "questions");
        questions = new List<Question>();
        foreach(object jDat in jsonQuestions) {
            Dictionary<string, object> jsonQuestion = jDat as Dictionary<string, object>;
            Question question = Question.create(jsonQuestion);

            this.questions.Add(question);
        }
    }

    public string getId() {
        return this.getString("id");
    }

    /// <summary>
    /// Returns 0 when neither player matches.
    /// </summary>
    public int getIndexUser(string idUser) {
        if(idUser == user1.getId()) {
            return 1;
        } if(idUser == user2.getId()) {
            return 2;
        }
        return 0;
    }

    public TournamentGameRound getLastRound() {
        if(rounds.Count > 0) {
            return rounds[rounds.Count-1];
        }
        return new TournamentGameRound();
    }

    public int getLastRoundIndex() {
        if(rounds.Count > 0) {
            return rounds.Count-1;
        }
        return 0;
    }

    /// <summary>
    /// Only the last round counts toward the score.
    /// </summary>
    public int getScore(int indexUser) {
        return getLastRound().getScore(indexUser);
    }

    /// <summary>
    /// idUser is not consulted: once the match is finished, the last-round scores of the player
    /// from UserManager.myId and of the opponent are compared, so a tie is not a win.
    /// </summary>
    public bool hasWin(string idUser) {
        if( ! isFinihed()) return false;

        if(getScore(myIndex()) > getScore(opponentIndex())) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Only IN_PROGRESS and FINISHED are recognised; anything else, CREATED included, maps to
    /// PENDING, whereas Game maps unknown states to FINISHED.
    /// </summary>
    public GameConfig.GAME_STATE getState() {
        string state = getString("state");
        switch(state) {
            case "IN_PROGRESS": return GameConfig.GAME_STATE.IN_PROGRESS;
            case "FINISHED": return GameConfig.GAME_STATE.FINISHED;
            default: return GameConfig.GAME_STATE.PENDING;
        }
    }

    /// <summary>
    /// Play stays open until the player's answers in the last round are finished; an unmatched id
    /// is checked as index 0.
    /// </summary>
    public bool canPlay(string idUser) {
        if(this.getLastRound().hasUserPlayed(this.getIndexUser(idUser))) return false; 
        return true;
    }

    /// <summary>
    /// Give-up flags and win thresholds are not checked here, unlike in Game.
    /// </summary>
    public bool isFinihed() {
        if(getState() == GameConfig.GAME_STATE.FINISHED) return true;
        return false;
    }

    public List<Question> getQuestionsByCategory(int idCategory) {
        return this.getLastRound().getQuestionsByCategory(idCategory);
    }

    public int getQuestionCount(string idUser) {
        return this.getLastRound().getQuestionCount(this.getIndexUser(idUser));
    }

    public List<Question> questions = new List<Question>();
    /// <summary>
    /// Linear search over the pool; an unknown id yields an empty Question.
    /// </summary>
    public Question getQuestionById(int id) {
        foreach(Question question in this.questions) {
            if(question.getId() == id) {
                return question;
            }
        }
        return new Question();
    }

    public void shuffleQuestions() {
        //--randomize questions--//
        this.getLastRound().questions.Shuffle();
    }

    /// <summary>
    /// Looks up by position in the last round's current order, so the result follows
    /// shuffleQuestions; an out-of-range index gives an empty Category.
    /// </summary>
    public Category getCategory(int index) {
        if(this.getLastRound().questions.Count <= index) {
            return new Category();
        } else {
            return this.getLastRound().questions[index].getQuestion().getCategory();
        }
    }
    public int myIndex() {
        return this.getIndexUser(UserManager.myId());
    }

    public int opponentIndex() {
        return (myIndex() == 1) ? 2 : 1;
    }

    public User getMe() {
        return getUser(myIndex());
    }

    public User getOpponent() {
        return getUser(opponentIndex());
    }

    public User getUser(int index) {
        if(index == 1) {
            return user1;
        } else {
            return user2;
        }
    }
}
