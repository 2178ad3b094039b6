/*
 * Shows one round of a game as a row. refresh resets the row, stores the round, and sets texts,
 * scores and visibility from the round's state as seen from the local player's index. Update then
 * counts down to the game's expiry, but only on the row of the game's last round. Scores go
 * through setScores, which colours both sides by comparing them. Clicking the background asks the
 * row-score view to swipe to this row, and the round button opens the history popup only for
 * finished, focused rows.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ZenveVik.Utils;

public class UIRowScoreRound : MonoBehaviour
{
	public GameObject prefabScore;

	public Image BG;
	public Text txtRound;
	public Text txtStatus;

	public GameObject scoreContainer;
	public UIScore leftScore;
	public UIScore rightScore;

	public UIButtonText btnDetails;

	public GameObject containerEnds;
	public Text lblEndsIn;
	public Text lblEndsValue;

	[HideInInspector]
	public GameRound linkedGameRound;

	/// <summary>
	/// Changed only through focus and blur; OnClickBtnRound will not open the history popup while
	/// this is false.
	/// </summary>
	public bool isFocused = false;

	public Sprite sprCurrent;
	public Sprite sprWin;
	public Sprite sprDraw;
	public Sprite sprLose;
    	
	void Start()
	{

	}

	void Update()
	{
		if (linkedGameRound == null)
        {
			return;
		}

        if (linkedGameRound.linkedGame == null)
        {
            return;
        }

        // Only the row for the game's last round shows a live countdown; earlier rows keep
        // whatever refresh wrote.
        if (linkedGameRound.index != linkedGameRound.linkedGame.getLastRoundIndex())
        {
            return;
        }

		if (linkedGameRound.linkedGame.getSecondRemaining() > 0)
        {
			// The remaining time is formatted as two-digit hours, minutes and seconds, so 1 h 5
			// min 9 s passes "01", "05" and "09" to the row_score_round_time text.
			TimeSpan t = linkedGameRound.linkedGame.dateExpire - DateTime.Now;
			lblEndsValue.text = StringUtils.Format (TextManager.GetText ("row_score_round_time"), t.Hours.ToString("00"), t.Minutes.ToString("00"), t.Seconds.ToString("00"));

			if(lblEndsIn.gameObject.activeInHierarchy == false)
            {
                lblEndsIn.gameObject.SetActive(true);
            }
        }
	}

	public void reset()
	{
		BG.sprite = sprCurrent;

		if(btnDetails != null)
		{
			btnDetails.gameObject.SetActive (false);
		}
	}

	public void refresh(GameRound gameRound)
	{
		// reset restores the current-round background and hides the details button before the
		// state decides what to show again.
		reset ();

		linkedGameRound = gameRound;

		bool hasBtnShowDetails = false;
		bool showEnds = false;

		containerEnds.SetActive (false);
		lblEndsIn.gameObject.SetActive (false);
		if (txtRound != null)
		{
			txtRound.text = string.Empty;
		}

		switch (linkedGameRound.getRoundState(linkedGameRound.linkedGame.myIndex()))
		{
		case GameConfig.GAME_ROUND_STATE.WAITING:
			lblEndsValue.text = string.Empty;
			// A waiting round shows the ends container only once an opponent exists. The player's
			// own score appears only if they have already played, and -1 keeps the opponent side
			// empty.
			if (linkedGameRound.linkedGame.getOpponent().exist())
            {
				showEnds = true;
            }
			if(linkedGameRound.hasUserPlayed(linkedGameRound.linkedGame.myIndex()))
            {
				setScores (linkedGameRound.getScore(linkedGameRound.linkedGame.myIndex()), -1);
			}
            else
            {
				setScores (-1, -1);	
			}
			if (txtRound != null)
			{
				txtRound.text = TextManager.GetText ("game_list_waiting");
			}
			break;
		case GameConfig.GAME_ROUND_STATE.YOUR_TURN:
			lblEndsValue.text = string.Empty;

			setScores (-1, -1);	
			if(txtRound != null)
			{
                txtRound.text = TextManager.GetText ("game_list_your_turn");
			}
			break;
		// All three finished states take the same path: upper-case result text, both scores, and
		// the details button.
		case GameConfig.GAME_ROUND_STATE.WIN:
			showEnds = true;
			lblEndsValue.text = TextManager.GetText("row_score_round_win").ToUpper();
            setScores (linkedGameRound.getScore(linkedGameRound.linkedGame.myIndex()), linkedGameRound.getScore(linkedGameRound.linkedGame.opponentIndex()));
			hasBtnShowDetails = true;
			break;
		case GameConfig.GAME_ROUND_STATE.DRAW:
			showEnds = true;
			lblEndsValue.text = TextManager.GetText("row_score_round_draw").ToUpper();
			setScores (linkedGameRound.getScore(linkedGameRound.linkedGame.myIndex()), linkedGameRound.getScore(linkedGameRound.linkedGame.opponentIndex()));
            hasBtnShowDetails = true;
			break;
		case GameConfig.GAME_ROUND_STATE.LOSE:
			showEnds = true;
            lblEndsValue.text = TextManager.GetText("row_score_round_lose").ToUpper();
            setScores (linkedGameRound.getScore(linkedGameRound.linkedGame.myIndex()), linkedGameRound.getScore(linkedGameRound.linkedGame.opponentIndex()));
            hasBtnShowDetails = true;
			break;
		}

		if(btnDetails != null)
		{
			btnDetails.gameObject.SetActive (hasBtnShowDetails);
		}
		containerEnds.SetActive (showEnds);
	}

	private void setScores(int P1Score, int P2Score)
	{
		UIScore.STATE p1State = UIScore.STATE.DEFAULT;
		UIScore.STATE p2State = UIScore.STATE.DEFAULT;
		// -1 marks a hidden score, and colours are compared only when both sides are shown;
		// otherwise both stay DEFAULT. Example: 5 against 3 gives GREEN for the player and RED_OPP
		// for the opponent.
		if (P1Score > -1 && P2Score > -1)
        {
			if (P1Score > P2Score)
            {
				p1State = UIScore.STATE.GREEN;
				p2State = UIScore.STATE.RED_OPP;
			}
            else if(P1Score == P2Score)
            {
				p1State = UIScore.STATE.ORANGE;
                p2State = UIScore.STATE.ORANGE;
            }
            else if(P1Score < P2Score)
            {
				p1State = UIScore.STATE.RED;
                p2State = UIScore.STATE.GREEN_OPP;
            }
        }
		// The player's score (P1) goes to the right widget and the opponent's score (P2) to the
		// left.
		rightScore.setScore (P1Score, p1State);
		leftScore.setScore (P2Score, p2State);
	}

	#region Focus
	public void focus()
	{
		if(isFocused)
		{
			return;
		}

		isFocused = true;
	}

	public void blur()
	{
		if(isFocused == false)
		{
			return;
		}

		isFocused = false;
	}
	#endregion

	#region Buttons_Event
	public void OnClickBGRound()
	{
		UIViewRowScore viewRowScore = Singleton<UIManager>.Instance.getView (UIManager.UIMENU.UIROWSCORE) as UIViewRowScore;
		viewRowScore.swipeToRound (this);
	}

	public void OnClickBtnRound()
	{
		if(linkedGameRound.isFinished() == false)
		{
			return;
		}

		if(isFocused == false)
		{
			return;
		}

        UIPopupRowHistory popupRowHistory = Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UIROWHISTORY) as UIPopupRowHistory;
        // The round is handed to the popup before popupShow, so it is already set when the popup
        // opens.
        popupRowHistory.linkedGameRound = linkedGameRound;
        Singleton<UIManager>.Instance.popupShow (UIManager.UIPOPUP.UIROWHISTORY);
	}
	#endregion
}
