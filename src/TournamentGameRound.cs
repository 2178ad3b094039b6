/*
 * Wraps one round of a two-player tournament game held in a data dictionary: create builds a
 * TournamentGameRoundQuestion per roundQuestions entry, all sharing the linked game that supplies
 * questions and score settings. Players are numbered 1 and 2, and per-player facts such as answer
 * state and chosen categories sit under keys built as user_<n>_…. Scores sum per-question results,
 * round state follows from both players' answer states, and mergeData folds another round's data
 * in under a key prefix.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentGameRound : DataObject
{
    /// <summary>
    /// Source of getQuestionById lookups and of the score settings; create hands it to each round
    /// question so both levels resolve against the same game.
    /// </summary>
    public TournamentGame linkedGame;
    public int index;
    public List<TournamentGameRoundQuestion> questions = new List<TournamentGameRoundQuestion>();

    public static TournamentGameRound create(Dictionary<string, object> jData, TournamentGame _linkedGame)
    {
        TournamentGameRound r = new TournamentGameRound();

        r.data = jData;
        r.linkedGame = _linkedGame;

        List<object> questions = DictionaryUtils.getList(jData, "roundQuestions");

        foreach (object jRoundQuestion in questions)
        {
            Dictionary<string, object> jDataRoundQuestion = jRoundQuestion as Dictionary<string, object>;

            TournamentGameRoundQuestion roundQuestion = TournamentGameRoundQuestion.create(jDataRoundQuestion, _linkedGame);
            r.questions.Add(roundQuestion);
        }

        return r;
    }

    /// <summary>
    /// Copies every key of obj.data into this round's data as prefix+key, except index, which is
    /// dropped, and roundQuestions, which is merged question by question instead of stored.
    /// </summary>
    public void mergeData(string prefix, DataObject obj)
    {
        foreach (KeyValuePair<string, object> dataPair in obj.data)
        {
            if (dataPair.Key == "index")
            {
            }
            else if (dataPair.Key == "roundQuestions")
            {
                List<object> questions = DictionaryUtils.getList(obj.data, "roundQuestions");

                List<DataObject> questionsParsed = new List<DataObject>();

                foreach (object jQuestion in questions)
                {
                    Dictionary<string, object> jData = jQuestion as Dictionary<string, object>;
                    questionsParsed.Add(DataObject.create<DataObject>(jData));
                }

                // Each existing question is compared with every parsed entry by getId; matches
                // merge with the same prefix, and parsed entries with no matching question are
                // ignored.
                foreach (TournamentGameRoundQuestion question in this.questions)
                {
                    foreach (DataObject dataObject in questionsParsed)
                    {
                        if (question.getId() == dataObject.getId())
                        {
                            question.mergeData(prefix, dataObject);
                        }
                    }
                }
            }
            else
            {
                // data.Add throws if prefix+key is already present, so merging the same object
                // twice with one prefix fails.
                data.Add(prefix + dataPair.Key, dataPair.Value);
            }
        }
    }

    /// <summary>
    /// Any indexUser other than 1 takes player 1 as opponent. A finished round compares scores,
    /// e.g. 30 against 20 gives WIN; an unfinished one gives YOUR_TURN until this player's state is
    /// FINISHED, then WAITING.
    /// </summary>
    public GameConfig.GAME_ROUND_STATE getRoundState(int indexUser)
    {
        if (isFinished())
        {
            int indexOpponent = indexUser == 1 ? 2 : 1;
            if (getScore(indexUser) > getScore(indexOpponent))
            {
                return GameConfig.GAME_ROUND_STATE.WIN;
            }
            else if (getScore(indexUser) < getScore(indexOpponent))
            {
                return GameConfig.GAME_ROUND_STATE.LOSE;
            }
            else
            {
                return GameConfig.GAME_ROUND_STATE.DRAW;
            }
        }
        else if (!hasUserPlayed(indexUser))
        {
            return GameConfig.GAME_ROUND_STATE.YOUR_TURN;
        }

        return GameConfig.GAME_ROUND_STATE.WAITING;
    }

    /// <summary>
    /// Any stored value other than the three strings, including none at all, falls back to NONE.
    /// </summary>
    public GameConfig.GAME_ANSWER_STATE getAnswerState(int indexUser)
    {
        switch (getString("user_" + indexUser + "_answer_state"))
        {
            case "NONE":
                {
                    return GameConfig.GAME_ANSWER_STATE.NONE;
                }
            case "STARTED":
                {
                    return GameConfig.GAME_ANSWER_STATE.STARTED;
                }
            case "FINISHED":
                {
                    return GameConfig.GAME_ANSWER_STATE.FINISHED;
                }
        }

        return GameConfig.GAME_ANSWER_STATE.NONE;
    }

    /// <summary>
    /// Right answers earn the right score plus the gambling bonus when that joker was used; wrong
    /// ones earn the wrong score. With 10, 5 and 0, right with joker, right, wrong gives 15 + 10 +
    /// 0 = 25. Every round question counts, not only this player's categories.
    /// </summary>
    public int getScore(int indexUser)
    {
        int scoreTotal = 0;

        foreach (TournamentGameRoundQuestion question in questions)
        {
            if (question.isRight(indexUser))
            {
                scoreTotal += linkedGame.settings.getScoreRight();

                if (question.hasUsedJokerGambling(indexUser))
                {
                    scoreTotal += linkedGame.settings.getScoreJokerGambling();
                }
            }
            else
            {
                scoreTotal += linkedGame.settings.getScoreWrong();
            }
        }

        return scoreTotal;
    }

    /// <summary>
    /// Right answers are counted over all round questions, while the target is getQuestionCount,
    /// the number of questions in this player's three categories.
    /// </summary>
    public bool isPerfect(int indexUser)
    {
        int totalRightAnswers = 0;

        foreach (TournamentGameRoundQuestion question in questions)
        {
            if (question.isRight(indexUser))
            {
                totalRightAnswers++;
            }
        }

        return totalRightAnswers == getQuestionCount(indexUser);
    }

    public bool isFinished()
    {
        if (hasUserPlayed(1)
            && hasUserPlayed(2))
        {
            return true;
        }

        return false;
    }

    public bool hasUserPlayed(int indexUser)
    {
        if (getAnswerState(indexUser) == GameConfig.GAME_ANSWER_STATE.FINISHED)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Always three entries, one per slot 0 to 2, each resolved through GameManager; a slot missing
    /// from the stored list is looked up with id 0.
    /// </summary>
    public List<Category> getCategories(int indexUser)
    {
        return new List<Category>()
        {
            Singleton<GameManager>.Instance.getCategory(getCategory(indexUser, 0)),
            Singleton<GameManager>.Instance.getCategory(getCategory(indexUser, 1)),
            Singleton<GameManager>.Instance.getCategory(getCategory(indexUser, 2))
        };
    }

    /// <summary>
    /// Each entry goes through its string form into int.Parse, which throws on a value that is not
    /// an integer.
    /// </summary>
    public List<int> getAvailableCategories()
    {
        List<int> availableCategories = new List<int>();

        foreach (object id in getList("availableCategories"))
        {
            availableCategories.Add(int.Parse(id.ToString()));
        }

        return availableCategories;
    }

    public int getQuestionCount(int indexUser)
    {
        return getAvailableQuestions(indexUser).Count;
    }

    public List<Question> getQuestionsByCategory(int idCategory)
    {
        List<Question> categoryQuestions = new List<Question>();

        foreach (TournamentGameRoundQuestion question in questions)
        {
            if (question.getQuestion().getCategory().getId() == idCategory)
            {
                categoryQuestions.Add(question.getQuestion());
            }
        }

        return categoryQuestions;
    }

    /// <summary>
    /// Keeps round questions whose category id matches one of this player's three categories, in
    /// round order; getCategories is rebuilt for each question.
    /// </summary>
    public List<Question> getAvailableQuestions(int indexUser)
    {
        List<Question> availableQuestions = new List<Question>();

        foreach (TournamentGameRoundQuestion roundQuestion in questions)
        {
            bool bFoundQuestion = false;
            foreach (Category category in getCategories(indexUser))
            {
                if (roundQuestion.getQuestion().getCategory().getId() == category.getId())
                {
                    bFoundQuestion = true;
                    break;
                }
            }

            if (bFoundQuestion)
            {
                availableQuestions.Add(roundQuestion.getQuestion());
            }
        }

        return availableQuestions;
    }

    /// <summary>
    /// An index at or past the end of this player's available questions yields a new Question
    /// instead of throwing.
    /// </summary>
    public Question getQuestion(int indexUser, int index)
    {
        List<Question> availableQuestions = getAvailableQuestions(indexUser);
        if (availableQuestions.Count > index)
        {
            return availableQuestions[index];
        }

        return new Question();
    }

    /// <summary>
    /// An indexCategory beyond the stored list returns 0, e.g. slot 2 of a two-entry list.
    /// </summary>
    public int getCategory(int indexUser, int indexCategory)
    {
        List<int> categories = getListInt("user_" + indexUser + "_categories");

        if (categories.Count > indexCategory)
        {
            return categories[indexCategory];
        }

        return 0;
    }
}
