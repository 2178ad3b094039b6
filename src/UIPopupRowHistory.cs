/*
 * Lets the player page through the questions of one past round, linkedGameRound, which has to be
 * set before refresh. Each page loads the question at questionIndex for the player's side, and
 * shows either its text or an image with a caption. It then fills four historic answer buttons,
 * labelling each with the nickname of the player who chose it. The previous and next buttons wrap
 * around at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPopupRowHistory : UIPopup
{
    [HideInInspector]
    public GameRound linkedGameRound;

    private int questionIndex;

    public Image imageQuestion;
    public Text txtQuestionImage;
    public Text txtQuestion;
    public UIButtonHistoricAnswer answer1;
    public UIButtonHistoricAnswer answer2;
    public UIButtonHistoricAnswer answer3;
    public UIButtonHistoricAnswer answer4;
    public UIButton btnPrevQuestion;
    public UIButton btnNextQuestion;

    public override void refresh()
    {
        questionIndex = 0;
        displayCurrentQuestion();
    }

    private void displayCurrentQuestion()
    {
        // Questions are looked up by the player's own index, so the history follows the player's
        // question list.
        Question question = linkedGameRound.getQuestion(linkedGameRound.linkedGame.myIndex(), questionIndex);
        if(question.getType() == Question.TYPE.IMG_4_ANSWERS)
        {
            txtQuestion.gameObject.SetActive(false);
            imageQuestion.gameObject.SetActive(true);
            txtQuestionImage.text = question.getTxtQuestion();
            // Image questions load a texture from Resources under sprites/questions and wrap the
            // whole texture in a sprite with a centred pivot.
            Texture2D tex = Resources.Load("sprites/questions/" + question.getFile()) as Texture2D;
            Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            imageQuestion.sprite = sp;
            imageQuestion.preserveAspect = true;
        }
        else
        {
            txtQuestion.gameObject.SetActive(true);
            imageQuestion.gameObject.SetActive(false);
            txtQuestion.text = question.getTxtQuestion();
        }

        // getAnswers(4) has to return at least four answers, since indexes 0 to 3 are read below.
        List<Answer> answers = question.getAnswers(4);
        answers.Shuffle();

        string label1 = getSubLabel(answers[0].id);
        answer1.refresh(answers[0], question, label1);

        string label2 = getSubLabel(answers[1].id);
        answer2.refresh(answers[1], question, label2);

        string label3 = getSubLabel(answers[2].id);
        answer3.refresh(answers[2], question, label3);

        string label4 = getSubLabel(answers[3].id);
        answer4.refresh(answers[3], question, label4);
    }

    private string getSubLabel(int indexAnswer)
    {
        Question question = linkedGameRound.getQuestion(linkedGameRound.linkedGame.myIndex(), questionIndex);

        int myAnswer = -1;
        int oppAnswer = -1;
        // Finds the round entry whose question equals this one under == and reads both players'
        // chosen answer ids. If no entry matches, both stay -1 and every label is empty.
        foreach (GameRoundQuestion grQuestion in linkedGameRound.questions)
        {
            if (grQuestion.getQuestion() == question)
            {
                myAnswer = grQuestion.getUserAnswer(linkedGameRound.linkedGame.myIndex());
                oppAnswer = grQuestion.getUserAnswer(linkedGameRound.linkedGame.opponentIndex());
                break;
            }
        }

        // If both players chose the same answer, only the player's own nickname is shown, because
        // this branch is checked first.
        if (indexAnswer == myAnswer)
        {
            return linkedGameRound.linkedGame.getMe().getNickname();
        }
        else if (indexAnswer == oppAnswer)
        {
            return linkedGameRound.linkedGame.getOpponent().getNickname();
        }

        return string.Empty;
    }

    public void OnClickBtnPrevQuestion()
    {
        // Wraps around: with 5 questions, Prev from index 0 goes to 4, and Next from 4 goes back
        // to 0.
        if (questionIndex == 0)
        {
            questionIndex = linkedGameRound.getQuestionCount(linkedGameRound.linkedGame.myIndex()) - 1;
        }
        else
        {
            questionIndex--;
        }

        displayCurrentQuestion();
    }

    public void OnClickBtnNextQuestion()
    {
        if (questionIndex == linkedGameRound.getQuestionCount(linkedGameRound.linkedGame.myIndex()) - 1)
        {
            questionIndex = 0;
        }
        else
        {
            questionIndex++;
        }

        displayCurrentQuestion();
    }
}
