/*
 * Represents one round of a Game, built from the round's JSON and its questions. mergeData then
 * adds each player's results under user_1_ or user_2_ prefixes. Round state, answer state, scores
 * and question lists are derived on each call from those prefixed keys, the linked game's settings
 * and the game's question pool; nothing is cached. Question lists are filtered to the categories
 * named in availableCategories.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameRound : DataObject {

    public Game linkedGame;
    public List<GameRoundQuestion> questions = new List<GameRoundQuestion>();
    public int index;

    public GameRound() {

    }

    public static GameRound create(Dictionary<string, object> jData, Game _linkedGame) {
        GameRound obj = new GameRound();
        obj.data = jData;
        obj.linkedGame = _linkedGame;

        // Each round question shares the game link so that it can later resolve its content by id.
        List<object> jsonQuestions = DictionaryUtils.getList(jData, "roundQuestions");
        foreach(object jDat in jsonQuestions) {
            Dictionary<string,object> jsonQuestion = jDat as Dictionary<string,object>;
            GameRoundQuestion question = GameRoundQuestion.create(jsonQuestion, _linkedGame);
            obj.questions.Add(question);
        }
        return obj;
    }

    /// <summary>
    /// Prefixes every key of a player's round data, so answer_state becomes user_1_answer_state,
    /// which getAnswerState reads. The index key is skipped. roundQuestions is not copied as a
    /// whole but split and merged into each matching question.
    /// </summary>
    public void mergeData(string prefix, DataObject obj) {
        foreach(KeyValuePair<string, object> item in obj.data)
        {
            if(item.Key == "index") continue;
            if(item.Key == "roundQuestions") {
                List<object> jsonRoundQuestions = DictionaryUtils.getList(obj.data, "roundQuestions");
                List<DataObject> jsonResults = new List<DataObject>();
                foreach(object jDat in jsonRoundQuestions) {
                    Dictionary<string,object> jsonRoundQuestion = jDat as Dictionary<string,object>;
                    jsonResults.Add( create<DataObject>(jsonRoundQuestion) );
                }

                // Results are matched to round questions by id, and a result with no matching
                // question is dropped.
                foreach(GameRoundQuestion question in this.questions) {
                    foreach(DataObject jsonResult in jsonResults) {
                        if(question.getId() == jsonResult.getId()) {
                            question.mergeData(prefix, jsonResult);
                        }
                    }    
                }    
            } else {
                this.data.Add(prefix+item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// A finished round compares the two players' scores. An open round only reports whether
    /// indexUser still has to finish answering.
    /// </summary>
    public GameConfig.GAME_ROUND_STATE getRoundState(int indexUser) {
        if(this.isFinished()) {
            int opponentIndex = (indexUser == 1) ? 2 : 1;
            if(this.getScore(indexUser) > this.getScore(opponentIndex)) {
                return GameConfig.GAME_ROUND_STATE.WIN;
            } else if(this.getScore(indexUser) < this.getScore(opponentIndex)) {
                return GameConfig.GAME_ROUND_STATE.LOSE;
            } else {
                return GameConfig.GAME_ROUND_STATE.DRAW;
            }
        } else {
            if(! hasUserPlayed(indexUser)) {
                return GameConfig.GAME_ROUND_STATE.YOUR_TURN;
            } else {
                return GameConfig.GAME_ROUND_STATE.WAITING;
            }
        }
    }

    public GameConfig.GAME_ANSWER_STATE getAnswerState(int indexUser) {
        // Unrecognised state strings count as NONE, so the player has not played yet.
        string state = getString("user_"+indexUser+"_answer_state");
        switch(state) {
            case "NONE": return GameConfig.GAME_ANSWER_STATE.NONE;
            case "STARTED": return GameConfig.GAME_ANSWER_STATE.STARTED;
            case "FINISHED": return GameConfig.GAME_ANSWER_STATE.FINISHED;
            default: return GameConfig.GAME_ANSWER_STATE.NONE;
        }
    }    

    /// <summary>
    /// Each correct answer adds the right score, plus the joker-gambling bonus when the joker was
    /// used; every other answer adds the wrong score, which is a penalty only if configured as
    /// negative. Example: right 10, bonus 5, wrong -2, with answers right plus joker, right, and
    /// wrong, gives 10+5+10-2 = 23.
    /// </summary>
    public int getScore(int indexUser) {
        int rScore = 0;

        foreach(GameRoundQuestion question in this.questions) {
            if(question.isRight(indexUser)) {
                rScore += this.linkedGame.settings.getScoreRight();

                if(question.hasUsedJokerGambling(indexUser)) {
                    rScore += this.linkedGame.settings.getScoreJokerGambling();
                }
            } else {
                rScore += this.linkedGame.settings.getScoreWrong();
            }
        }

        return rScore;
    }

    /// <summary>
    /// Counts correct answers among all round questions but compares the total with
    /// getQuestionCount, which counts only questions in the available categories.
    /// </summary>
    public bool isPerfect(int indexUser) {
        int rScore = 0;

        foreach(GameRoundQuestion question in this.questions) {
            if(question.isRight(indexUser)) {
                rScore++;
            } 
        }

        return rScore == this.getQuestionCount(indexUser);
    }

    /// <summary>
    /// A round is finished only when both players have FINISHED answering.
    /// </summary>
    public bool isFinished() {
        if(this.hasUserPlayed(1) && this.hasUserPlayed(2)) {
            return true;
        }
        return false;
    }

    public bool hasUserPlayed(int indexUser) {
        if(this.getAnswerState(indexUser) == GameConfig.GAME_ANSWER_STATE.FINISHED) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// indexUser does not change the result: every player gets the categories from
    /// availableCategories, resolved through GameManager.
    /// </summary>
    public List<Category> getCategories(int indexUser) {
        List<Category> categories = new List<Category>();

        foreach(int idCategory in this.getAvailableCategories()) {
            categories.Add(Singleton<GameManager>.Instance.getCategory(idCategory));
        }

        return categories;
    }

    public List<int> getAvailableCategories() {
        List<int> categoryIds = new List<int>();

        foreach(object id in this.getList("availableCategories")) {
            // Values are parsed from their text form, so both numbers and numeric strings work;
            // anything else makes int.Parse throw.
            categoryIds.Add(int.Parse(id.ToString()));
        }

        return categoryIds;
    }

    public List<Question> getQuestionsByCategory(int idCategory) {
        List<Question> questionsByCategory = new List<Question>();

        foreach(GameRoundQuestion question in this.questions) {
            if(question.getQuestion().getCategory().getId() == idCategory) {
                questionsByCategory.Add(question.getQuestion());
            }
        }
        return questionsByCategory;
    }

    /// <summary>
    /// Keeps the round questions whose category id is among the available categories, in round
    /// order. The category list is rebuilt for every question.
    /// </summary>
    public List<Question> getAvailableQuestions(int indexUser) {
        List<Question> questions = new List<Question>();

        foreach(GameRoundQuestion question in this.questions) {
            bool hasCategoryMatch = false;
            foreach(Category category in this.getCategories(indexUser)) {
                if(question.getQuestion().getCategory().getId() == category.getId()) {
                    hasCategoryMatch = true;
                    break;
                }
            }
            if(hasCategoryMatch) {
                questions.Add(question.getQuestion());
            }
        }
        return questions;
    }

    public int getQuestionCount(int indexUser) {
        return this.getAvailableQuestions(indexUser).Count;
    }

    /// <summary>
    /// index counts positions in the filtered list, not in the round's question list; an
    /// out-of-range index gives an empty Question.
    /// </summary>
    public Question getQuestion(int indexUser, int index) {
        List<Question> questions = this.getAvailableQuestions(indexUser);
        if(questions.Count <= index) {
            return new Question();
        } else {
            return questions[index];
        }
    }
}
