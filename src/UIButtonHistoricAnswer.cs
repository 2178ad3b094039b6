/*
 * Shows one answer to a past question with the nickname of the player who picked it, and colours
 * its background by correctness. refresh picks the state from the question, setState stores it,
 * and updateSprite maps it to one of the two pressed sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonHistoricAnswer : MonoBehaviour {

    public enum STATE
    {
        BLUE,
        GREEN
    }

    public Image bg;
    public Text txtAnswer;
    public Text txtNickname;

    public int indexAnswer;

    public STATE currentState;

    public Sprite sprBluePressed;
    public Sprite sprGreenPressed;

    public void Start ()
    {
        setState(STATE.BLUE);
    }

    public void refresh(Answer answer, Question question, string nickname = "")
    {
        txtAnswer.text = answer.text;
        txtNickname.text = nickname;

        // Only the correct answer turns green. Wrong answers stay blue, even the ones a player
        // picked, so the nickname alone marks each player's choice.
        if (question.isCorrect(answer.id))
        {
            setState(STATE.GREEN);
        }
        else
        {
            setState(STATE.BLUE);
        }
    }

    public void setState(STATE state)
    {
        currentState = state;
        updateSprite();
    }

    private void updateSprite()
    {
        switch (currentState)
        {
            case STATE.BLUE:
                bg.sprite = sprBluePressed;
                break;
            case STATE.GREEN:
                bg.sprite = sprGreenPressed;
                break;
        }
    }
}
