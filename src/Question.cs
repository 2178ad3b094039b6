/*
 * A quiz question built from JSON: the "data" part holds its fields and the "category" part holds
 * its category. Question, answer and file texts are stored once per language, under keys prefixed
 * by the current data language code, so the same object returns different text when the language
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question : DataObject {
    public enum TYPE {
        TEXT_4_ANSWERS,
        IMG_4_ANSWERS
    }

    private Category category;

    public Question() {

    }

    public static Question create(Dictionary<string, object> jData) {
        Question obj = new Question();
        obj.data = DictionaryUtils.getDictionary(jData, "data");

        Dictionary<string, object> jsonCategory = DictionaryUtils.getDictionary(jData, "category");
        // The category's own fields sit one level deeper, under category.data.
        obj.category = create<Category>(DictionaryUtils.getDictionary(jsonCategory, "data"));

        return obj;
    }

    public bool isCorrect(int answer) {
        if(answer == getInt("right_answer")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Answer ids run from 1 to nbAnswer, so zero or a negative count gives an empty list.
    /// </summary>
    public List<Answer> getAnswers(int nbAnswer) {
        List<Answer> answers = new List<Answer>();
        for (int i = 1; i <= nbAnswer; i++)
        {
            answers.Add(new Answer(i, getTxtAnswer(i)));
        }
        return answers;
    }

    public Category getCategory() {
        return category;
    }

    /// <summary>
    /// Unrecognised type strings fall back to TEXT_4_ANSWERS.
    /// </summary>
    public Question.TYPE getType() {
        string type = getString("type");
        switch(type) {
            case "TEXT_4_ANSWERS": return TYPE.TEXT_4_ANSWERS;
            case "IMG_4_ANSWERS": return TYPE.IMG_4_ANSWERS;
            default: return TYPE.TEXT_4_ANSWERS;
        }
    }

    public string getTxtQuestion() {
        return getString(this.getKeyLanguage("question"));
    }

    public string getTxtAnswer(int idAnswer) {
        return getString(this.getKeyLanguage("answer_" + idAnswer));
    }
    public string getFile() {
        return getString(this.getKeyLanguage("file"));
    }

    /// <summary>
    /// Builds keys such as "en.answer_2" from the language code of LanguageManager's current data
    /// language and the field name.
    /// </summary>
    private string getKeyLanguage(string name) {
        return Singleton<LanguageManager>.Instance.getCurrentDataLanguage().getLanguageCode() + "." + name;
    }

    public override string ToString()
        {
            return GetType().ToString() + " - id:" + this.getId() + " - q:" + this.getTxtQuestion();
        }
}
