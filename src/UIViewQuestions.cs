/*
 * Drives the question screen. displayQuestions runs the intro: it slides the four answer buttons
 * in and shows the category sub-header, then after 2.5 s enables the buttons, switches the shared
 * controller state to QUESTIONS and shows the deck. Answer clicks go to the controller, which
 * calls back into answer to colour and blink the buttons, move the card, update the score and
 * counter, and ask for the next question. Buttons are found either by slot number 1 to 4 or by the
 * answer id each one stores. refreshTime redraws the clock, and user updates refresh the jokers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIViewQuestions : UIView
{
	public Image imgClockTime;
	public UIButtonAnswer btnAnswer1;
    public UIButtonAnswer btnAnswer2;
    public UIButtonAnswer btnAnswer3;
    public UIButtonAnswer btnAnswer4;
    public UIViewQuestionsJoker containerJokers;
    public GameObject clock;
    public RectTransform Hand;

    public UIControllerQuestions getController()
    {
        return base.getController() as UIControllerQuestions;
    }

    public UISubHeaderQuestions getSubHeader()
    {
        return base.getSubHeader() as UISubHeaderQuestions;
    }

    public override void Start()
	{
        base.Start();
        // Paired with the unsubscribe in OnDestroy; onUpdateUser refreshes the joker buttons
        // whenever the user changes.
        UserManager.Instance.onUpdateUser += onUpdateUser;
	}

	public override void OnDestroy()
	{
		base.OnDestroy ();
		// A NullReferenceException while unsubscribing is swallowed so teardown still completes.
		try {
			UserManager.Instance.onUpdateUser -= onUpdateUser;
		} catch (NullReferenceException) {}
	}
	
	public override IEnumerator begin()
    {
        CanvasMainscreen.Instance.turnOffScrollRect();
        hideBtnsAnswer();
        yield return 0;
    }

	public IEnumerator displayQuestions()
	{
        // CUTSCENE holds for the whole intro and is replaced by QUESTIONS only after the 2.5 s
        // wait, once the buttons are being enabled.
        UIControllerQuestions.currentState = UIControllerQuestions.STATE.CUTSCENE;
        StartCoroutine(setupBtnsBeforeQuestions());
		StartCoroutine(getSubHeader().show(getController().currentCategory));
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(setupBtnsForQuestions());
        UIControllerQuestions.currentState = UIControllerQuestions.STATE.QUESTIONS;
		getController().showDeckNormal();
	}

	public void deactiveBtns()
	{
		btnAnswer1.deactive ();
		btnAnswer2.deactive ();
		btnAnswer3.deactive ();
        btnAnswer4.deactive();
        containerJokers.deactiveBtns();
    }

	public void blockBtns()
	{
		btnAnswer1.block ();
        btnAnswer2.block();
        btnAnswer3.block();
        btnAnswer4.block();
    }

	public void refreshTime(float currentTime)
	{
		// The fill is computed from the rounded time, so the colour, sound and pulse below run
		// only when the fill changes, not on every call.
		int roundedTime = Mathf.RoundToInt (currentTime);

		float fillAmount = roundedTime / UIControllerQuestions.roundTime;

		if(imgClockTime.fillAmount != fillAmount)
		{
			imgClockTime.fillAmount = fillAmount;

			// The warning sound plays when the rounded time reaches 10 and the fill has just
			// changed.
			if(roundedTime == 10)
			{
				AudioManager.Instance.playAudio ("35_End_Time", 1f, false);
			}

			// At 15 or less the clock turns red and pulses to scale 1.1 and back, two 0.1 s yoyo
			// loops.
			if(roundedTime <= 15)
			{
				imgClockTime.color = Color.red;

				clock.transform.DOScale (1.1f, 0.1f).SetEase (Ease.InSine).SetLoops(2, LoopType.Yoyo);
			}
			else
			{
                imgClockTime.color = new Color(81f/255f, 196f/255f, 241f/255f);
            }
		}

		// The hand turns in step with the fill, one full turn for a fill of 1, so a fill of 0.5
		// gives 180 degrees.
		Hand.localRotation = Quaternion.Euler(0, 0, fillAmount * 360);
	}

	public void hideBtnsAnswer()
	{
		btnAnswer1.gameObject.SetActive (false);
		btnAnswer2.gameObject.SetActive (false);
		btnAnswer3.gameObject.SetActive (false);
        btnAnswer4.gameObject.SetActive(false);
    }

    public IEnumerator setupBtnsBeforeQuestions()
    {
        // Buttons start moving one second in, each 0.15 s after the previous one, so the fourth
        // starts at 1.45 s.
        yield return new WaitForSeconds(1f);
        StartCoroutine(btnAnswer1.move(0f));
        StartCoroutine(btnAnswer2.move(0.15f));
        StartCoroutine(btnAnswer3.move(0.3f));
        StartCoroutine(btnAnswer4.move(0.45f));
    }

	public IEnumerator setupBtnsForQuestions()
	{
		btnAnswer1.setActive (true);
		btnAnswer2.setActive (true);
		btnAnswer3.setActive (true);
        btnAnswer4.setActive(true);

        // reset runs one frame after the buttons are activated.
        yield return 0;

		btnAnswer1.reset ();
		btnAnswer2.reset ();
        btnAnswer3.reset();
        btnAnswer4.reset();
    }

	public void setupBtnsForJoker()
	{
		btnAnswer1.setState (UIButtonAnswer.STATE.PURPLE);
		btnAnswer2.setState (UIButtonAnswer.STATE.PURPLE);
		btnAnswer3.setState (UIButtonAnswer.STATE.PURPLE);
        btnAnswer4.setState(UIButtonAnswer.STATE.PURPLE);
    }

	public void refreshBtnsAnswer(List<Answer> answers)
	{
        // Answers are laid onto buttons in list order, starting from slot 1. Each button keeps its
        // answer id so clicks and getBtnAnswerByAnswer can find it later.
        int index = 1;
        foreach (Answer answer in answers)
        {
            UIButtonAnswer btnAnswer = getBtnAnswerById(index);
            btnAnswer.indexAnswer = answer.id;
            btnAnswer.active(answer.text);
            index++;
        }
    }

	public IEnumerator answer(bool isGoodAnswer, UICard card, int indexAnswer, int indexGoodAnswer, GameObject txtScore)
	{
        UIControllerQuestions.currentState = UIControllerQuestions.STATE.CUTSCENE;
        float time = 0.2f;
        UIButtonAnswer btnAnswer = getBtnAnswerByAnswer(indexAnswer);
        // The chosen button turns blue for a right answer and red for a wrong one. When the choice
        // is right, it is also the button that blinks below.
        if(isGoodAnswer)
        {
            btnAnswer.setState(UIButtonAnswer.STATE.BLUE);
            AudioManager.Instance.playAudio("31_Right_Answer", 0.75f, false);
        }
        else
        {
            btnAnswer.setState(UIButtonAnswer.STATE.RED);
            AudioManager.Instance.playAudio("32_Wrong_Answer", 1f, false);
        }

        UIButtonAnswer btnGoodAnswer = getBtnAnswerByAnswer(indexGoodAnswer);
        // The correct button blinks green and blue three times at 0.2 s per step, 1.2 s in all,
        // and ends blue.
        btnGoodAnswer.setState (UIButtonAnswer.STATE.GREEN);
        yield return new WaitForSeconds(time);
        btnGoodAnswer.setState(UIButtonAnswer.STATE.BLUE);
        yield return new WaitForSeconds(time);
        btnGoodAnswer.setState(UIButtonAnswer.STATE.GREEN);
        yield return new WaitForSeconds(time);
        btnGoodAnswer.setState (UIButtonAnswer.STATE.BLUE);
        yield return new WaitForSeconds(time);
        btnGoodAnswer.setState (UIButtonAnswer.STATE.GREEN);
		yield return new WaitForSeconds(time);
		btnGoodAnswer.setState(UIButtonAnswer.STATE.BLUE);
		// Both paths slide the card 150 units to the right. A right answer waits an extra 0.25 s,
		// then refreshes the score and pulses it to 1.2 and back.
		if(isGoodAnswer)
		{
			AudioManager.Instance.playAudio ("33_Next_Question_Right", 0.5f, false);
			card.animateToDest (card.transform.position + new Vector3(150f, 0f, 0f));
			yield return new WaitForSeconds(0.25f);
		}
		else
		{
			AudioManager.Instance.playAudio ("34_Next_Question_Wrong", 0.5f, false);
			card.animateToDest (card.transform.position + new Vector3 (150f, 0f, 0f));
		}


		if(isGoodAnswer)
		{
			getController().refreshScore();
			txtScore.transform.DOScale (Vector3.one * 1.2f, 0.1f).SetEase (Ease.OutSine).OnComplete (delegate() {
				txtScore.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutSine);
			});
		}

		getController().refreshCardCounter ();
        yield return new WaitForSeconds(0.5f);
		// This runs after the card counter is refreshed and a 0.5 s pause.
		getController().nextQuestion ();
	}

    public void gameover()
    {
        StartCoroutine(setupBtnsBeforeQuestions());
    }

    /// <summary>
    /// indexes gives the order in which slots are tried, and the first two whose answer id differs
    /// from the good answer are deactivated. Example: indexes 3, 1, 4, 2 with the good answer on
    /// slot 1 disables slots 3 and 4. At most four entries are read.
    /// </summary>
    public void joker5050(List<int> indexes, int indexGoodAnswer)
	{
        int disabledCount = 0;
        for (int i = 0; i < 4; i++)
        {
            UIButtonAnswer btnAnswer = getBtnAnswerById(indexes[i]);
            if(btnAnswer.indexAnswer != indexGoodAnswer)
            {
                btnAnswer.deactive();
                disabledCount++;
                if(disabledCount == 2)
                {
                    break;
                }
            }
        }
    }

    public UIButtonAnswer getBtnAnswerById(int index)
    {
        // Any number other than 2, 3 or 4, including 0 and 5, gives button 1.
        UIButtonAnswer btn = btnAnswer1;
        switch (index)
        {
            case 2:
                btn = btnAnswer2;
                break;
            case 3:
                btn = btnAnswer3;
                break;
            case 4:
                btn = btnAnswer4;
                break;
        }

        return btn;
    }

    public UIButtonAnswer getBtnAnswerByAnswer(int indexAnswer)
    {
        for (int i = 1; i <= 4; i++)
        {
            UIButtonAnswer btn = getBtnAnswerById(i);
            if(btn.indexAnswer == indexAnswer)
            {
                return btn;
            }
        }

        // When no button holds the id, button 1 is returned.
        return btnAnswer1;
    }

    void onUpdateUser()
    {
        getController().refreshBtnsJoker();
        containerJokers.refresh();
    }

    #region Buttons_Event
    public void OnClickBtnAnswer1()
    {
        getController().answer(btnAnswer1.indexAnswer);
    }

    public void OnClickBtnAnswer2()
    {
        getController().answer(btnAnswer2.indexAnswer);
    }

    public void OnClickBtnAnswer3()
    {
        getController().answer(btnAnswer3.indexAnswer);
    }

    public void OnClickBtnAnswer4()
    {
        getController().answer(btnAnswer4.indexAnswer);
    }

    public void OnClickBtnJoker5050()
    {
        getController().joker5050();
    }

    public void OnClickBtnJokerTimer()
    {
        getController().jokerTimer();
    }
    #endregion
}
