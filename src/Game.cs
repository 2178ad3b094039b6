/*
 * Models one two-player match built from JSON. onCreated builds the two users. buildData rebuilds
 * the settings, the ordered rounds, each player's per-round answers and the shared question pool,
 * and update reapplies Dynamo data and then rebuilds. Rounds and their questions keep a reference
 * to this game and read question content and scoring settings through it on each call. Most
 * queries act on the last round, map a user id to index 1 or 2, and recompute scores and states
 * every time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class Game : DataObject {
    public GameSettings settings;
    public DateTime dateExpire;

    public User user1 = new User();
    public User user2 = new User();

    public Game() {

    }
    protected override void onCreated() {
        base.onCreated();

        Dictionary<string, object> jsonUser1 = getDictionary("user1");
        this.user1 = create<User>(jsonUser1);

        Dictionary<string, object> jsonUser2 = getDictionary("user2");
        this.user2 = create<User>(jsonUser2);
    }

    /// <summary>
    /// buildData assigns new lists, so rounds or questions obtained before the update are no longer
    /// the ones this game holds.
    /// </summary>
    public void update(DynamoGame obj) {
        this.updateData(obj.toData());
        this.buildData();
    }

    public List<GameRound> rounds = new List<GameRound>();
    /// <summary>
    /// Creation time used by CompareTo; it starts as the construction time and is replaced in
    /// buildData.
    /// </summary>
    DateTime date = DateTime.Now;
    protected override void buildData() {
        base.buildData();

        string dateCreated = getString("date_created");
        
        // An empty value or the all-zero date string keeps the current time. Any other value must
        // match yyyy-MM-dd HH:mm:ss exactly, or ParseExact throws FormatException.
        if(dateCreated == string.Empty || dateCreated == "0000-00-00 00:00:00") {
            date = DateTime.Now;
        } else {
            date = DateTime.ParseExact(dateCreated, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        settings = GameSettings.create(getDictionary("settings"));
        List<object> jsonRounds = getList("rounds");
        rounds = new List<GameRound>();
        int n = 0;
        foreach(object jDat in jsonRounds) {
            Dictionary<string, object> jsonRound = jDat as Dictionary<string, object>;
            GameRound round = GameRound.create(jsonRound, this);

            // index is the round's position in the list, starting at 0.
            round.index = n;
            this.rounds.Add(round);
            n++;
        }

        // Each player's list is aligned with rounds by position: entry n is merged into round n
        // under "user_1_" or "user_2_", so a key answer_state becomes user_1_answer_state. Entries
        // beyond the round count are ignored, and a shorter list leaves later rounds without that
        // player's data.
        List<object> jsonRoundsUser1 = getList("roundsUser1");
        List<object> jsonRoundsUser2 = getList("roundsUser2");
        n = 0;
        foreach(GameRound round in this.rounds) {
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

        // The pool is shared by all rounds; round questions find their content here by id when
        // asked.
        List<object> jsonQuestions = DictionaryUtils.getList(this.data, "questions");
        questions = new List<Question>();
        foreach(object jDat in jsonQuestions) {
            Dictionary<string, object> jsonQuestion = jDat as Dictionary<string, object>;
            Question question = Question.create(jsonQuestion);

            this.questions.Add(question);
        }

        // The expiry is the client clock at build time plus the secondRemaining value.
        dateExpire = DateTime.Now.AddSeconds(getSecondRemaining());
    }

    public string getId() {
        return this.getString("id");
    }
    
    /// <summary>
    /// Returns 0 when the id matches neither player; buildData's merges never produce user_0_ keys.
    /// </summary>
    public int getIndexUser(string idUser) {
        if(idUser == user1.getId()) {
            return 1;
        } if(idUser == user2.getId()) {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// An out-of-range index returns an empty GameRound with no linked game. The index must not be
    /// negative.
    /// </summary>
    public GameRound getRound(int index) {
        if(rounds.Count > index) {
            return rounds[index];
        }
        return new GameRound();
    }

    public GameRound getLastRound() {
        if(rounds.Count > 0) {
            return rounds[rounds.Count-1];
        }
        return new GameRound();
    }

    /// <summary>
    /// Returns 0 both for a single round and for no rounds.
    /// </summary>
    public int getLastRoundIndex() {
        if(rounds.Count > 0) {
            return rounds.Count-1;
        }
        return 0;
    }

    /// <summary>
    /// Counts finished rounds won outright; draws and unfinished rounds count for nobody. Example:
    /// finished rounds scored 30-10 and 20-20 plus an unfinished 50-0 give player 1 a score of 1.
    /// </summary>
    public int getScore(int indexUser) {
        int opponentIndex = (indexUser == 1) ? 2 : 1;
        int rScore = 0;
        foreach(GameRound round in this.rounds) {
            if( ! round.isFinished()) continue;
            if(round.getScore(indexUser) > round.getScore(opponentIndex)) {
                rScore++;
            }
        }
        return rScore;
    }


    /// <summary>
    /// Once the game is finished, the result is judged for the player from UserManager.myId, not
    /// for idUser. Give-up flags take precedence over round wins. A game ended by its state with
    /// nobody at the win threshold gives LOSE. Before the end, only idUser's turn matters.
    /// </summary>
    public GameConfig.GAME_USER_STATE getUserState(string idUser) {
        if(isFinihed()) {
            if(getInt("user_" + myIndex() + "_giveup") != 0) return GameConfig.GAME_USER_STATE.LOSE_GIVE_UP;
            if(getInt("user_" + opponentIndex() + "_giveup") != 0) return GameConfig.GAME_USER_STATE.WIN_GIVE_UP;

            if(getScore(myIndex()) >= settings.getWinNbRound()) return GameConfig.GAME_USER_STATE.WIN;
            return GameConfig.GAME_USER_STATE.LOSE;

        } else {
            if(canPlay(idUser)) {
                return GameConfig.GAME_USER_STATE.YOUR_TURN;
            } else {
                return GameConfig.GAME_USER_STATE.WAITING;
            }
        }
    }

    public bool hasWin(string idUser) {
        if(getUserState(idUser) == GameConfig.GAME_USER_STATE.WIN || getUserState(idUser) == GameConfig.GAME_USER_STATE.WIN_GIVE_UP) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Any unrecognised state string maps to FINISHED.
    /// </summary>
    public GameConfig.GAME_STATE getState() {
        string state = getString("state");
        switch(state) {
            case "CREATED": return GameConfig.GAME_STATE.CREATED;
            case "PENDING": return GameConfig.GAME_STATE.PENDING;
            case "IN_PROGRESS": return GameConfig.GAME_STATE.IN_PROGRESS;
            case "FINISHED": return GameConfig.GAME_STATE.FINISHED;
            default: return GameConfig.GAME_STATE.FINISHED;
        }
    }

    public bool canPlay(string idUser) {
        if(this.getLastRound().hasUserPlayed(this.getIndexUser(idUser))) return false; 
        return true;
    }

    /// <summary>
    /// Checks run in this order: either give-up flag set to any non-zero value, then a FINISHED or
    /// unrecognised state, then either player reaching settings.getWinNbRound won rounds. For
    /// example, with a threshold of 3, three won rounds end the game even while the state is
    /// IN_PROGRESS.
    /// </summary>
    public bool isFinihed() {
        if(getInt("user_1_giveup") != 0 || getInt("user_2_giveup") != 0) return true;

        if(getState() == GameConfig.GAME_STATE.FINISHED) return true;

        if(getScore(1) >= this.settings.getWinNbRound() || getScore(2) >= this.settings.getWinNbRound()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A reward is possible only after the game has finished and while the player's collected flag
    /// is not 1.
    /// </summary>
    public bool canHaveReward(string idUser) {
        if(! this.isFinihed()) return false;
        if(this.hasBeenRewarded(idUser)) return false;
        return true;
    }

    public bool hasBeenRewarded(string idUser) {
        if(getInt("user_" + getIndexUser(idUser) + "_collected") == 1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// isFinihed accepts any non-zero give-up value, but this check is true only for exactly 1.
    /// </summary>
    public bool hasGiveUp(string idUser) {
        if(getInt("user_" + getIndexUser(idUser) + "_giveup") == 1) {
            return true;
        }
        return false;
    }

    public List<Category> getUserCategories(string idUser) {
        return this.getLastRound().getCategories(this.getIndexUser(idUser));
    }

    public List<Question> getQuestionsByCategory(int idCategory) {
        return this.getLastRound().getQuestionsByCategory(idCategory);
    }

    public int getQuestionCount(string idUser) {
        return this.getLastRound().getQuestionCount(this.getIndexUser(idUser));
    }

    public Question getQuestion(string idUser, int index) {
        return this.getLastRound().getQuestion(this.getIndexUser(idUser), index);
    }

    /// <summary>
    /// Reorders the last round's question list, which changes what getCategory(index) returns.
    /// </summary>
    public void shuffleQuestions() {
        //--randomize questions--//
        this.getLastRound().questions.Shuffle();
    }

    public List<Question> questions = new List<Question>();
    /// <summary>
    /// Linear search over the shared pool; an unknown id yields an empty Question rather than null.
    /// </summary>
    public Question getQuestionById(int id) {
        foreach(Question question in this.questions) {
            if(question.getId() == id) {
                return question;
            }
        }
        return new Question();
    }

    /// <summary>
    /// Looks up by position in the last round's current order, so the result follows
    /// shuffleQuestions. An out-of-range index gives an empty Category.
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

    /// <summary>
    /// Any index other than 1, including 0 for an unmatched id, makes the opponent player 1.
    /// </summary>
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

    public DateTime getDate() {
        return date;
    }

    /// <summary>
    /// Orders game lists. Finished games come first, with this checked before value. Next come
    /// games where it is the turn of the player from UserManager.myId. Unfinished games in the same
    /// group are ordered by creation date, oldest first; for example, two waiting games created at
    /// 10:00 and 11:00 put 10:00 first.
    /// </summary>
    public int CompareTo(Game value)
		{
            if(this.isFinihed()) {
                return -1;
            }
            if(value.isFinihed()) {
                return 1;
            }
            if(this.getUserState(UserManager.myId()) == GameConfig.GAME_USER_STATE.YOUR_TURN) {
                if(value.getUserState(UserManager.myId()) == GameConfig.GAME_USER_STATE.YOUR_TURN) {
                    return DateTime.Compare(this.getDate(), value.getDate()); 
                }
                return -1;
            } else {
                if(value.getUserState(UserManager.myId()) == GameConfig.GAME_USER_STATE.YOUR_TURN) {
                    return 1;
                }
                return DateTime.Compare(this.getDate(), value.getDate());
            }
		}

    public int getSecondRemaining() {
        return getInt("secondRemaining");
    }

    /// <summary>
    /// Unknown type strings default to NORMAL.
    /// </summary>
    public GameConfig.GAME_TYPE getType() {
        string type = getString("type");
        switch(type) {
            case "NORMAL": return GameConfig.GAME_TYPE.NORMAL;
            case "DEFY": return GameConfig.GAME_TYPE.DEFY;
            default: return GameConfig.GAME_TYPE.NORMAL;
        }
    }
}
