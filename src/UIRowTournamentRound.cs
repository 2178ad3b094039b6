/*
 * Fills one tournament round row from a TournamentGameUser: the round number label, a status line,
 * the two score widgets and whether the details button shows. For an unfinished round the content
 * depends on the tournament-wide state from TournamentManager; for a finished round it depends on
 * that round's own result. Tapping the row's background asks the row tournament view to swipe
 * toward it.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils;

public class UIRowTournamentRound : MonoBehaviour 
{
	public GameObject prefabScore;

	public Text txtRound;
	public Text txtStatus;
	public GameObject scoreContainer;
	public UIScore leftScore;
	public UIScore rightScore;

	public UIButtonText btnDetails;
	
	public bool isFocused = false;
	public bool isFinished = false;

	[HideInInspector]
	public TournamentGameUser linkedGameRound;

	private void Start()
	{		
	}

	/// <summary>
	/// Hides the details button; refresh calls this first, so a reused row never keeps a button
	/// left over from its earlier result.
	/// </summary>
	public void reset()
	{
		this.btnDetails.gameObject.SetActive(false);
	}

	/// <summary>
	/// For a round still in play, WAITING shows only my score and SELECT_FAVORITE_CATEGORY blanks
	/// both scores; any other tournament state leaves the status and scores as they were. For a
	/// finished round, WIN, DRAW and LOSE each show both scores, a localized upper-case status and
	/// the details button.
	/// </summary>
	public void refresh(TournamentGameUser gUser, bool isFinished_)
	{
		this.reset();
		this.isFinished = isFinished_;

		this.linkedGameRound = gUser;

		this.txtRound.text = StringUtils.Format(TextManager.GetText("row_score_round_number"), gUser.getIndex()).ToUpper();

		bool _displayDetailsButton = false;

		if(!this.isFinished)
		{
			switch(Singleton<TournamentManager>.Instance.getState())
			{
				case GameConfig.TOURNAMENT_USER_STATE.WAITING:
					this.txtStatus.text = string.Empty;
					this.setScores(gUser.getMyScore(), -1);
					break;

				case GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY:
					this.txtStatus.text = string.Empty;
					this.setScores(-1, -1);
					break;
			}
		}
		else
		{
			switch(gUser.getState())
			{
				case GameConfig.TOURNAMENT_ROUND_STATE.WIN:
					this.txtStatus.text = TextManager.GetText("row_score_round_win").ToUpper();
					this.setScores(gUser.getMyScore(), gUser.getOpponentScore());
					_displayDetailsButton = true;
					break;

				case GameConfig.TOURNAMENT_ROUND_STATE.DRAW:
					this.txtStatus.text = TextManager.GetText("row_score_round_draw").ToUpper();
					this.setScores(gUser.getMyScore(), gUser.getOpponentScore());
					_displayDetailsButton = true;
					break;

				case GameConfig.TOURNAMENT_ROUND_STATE.LOSE:
					this.txtStatus.text = TextManager.GetText("row_score_round_lose").ToUpper();
					this.setScores(gUser.getMyScore(), gUser.getOpponentScore());
					_displayDetailsButton = true;
					break;
			}
		}

		this.btnDetails.gameObject.SetActive(_displayDetailsButton);
	}

	/// <summary>
	/// -1 means "no score", and colours are chosen only when both scores are at least 0. E.g. 7 vs
	/// 5 gives GREEN for me and RED_OPP for the opponent, while 5 vs 5 gives ORANGE to both.
	/// </summary>
	private void setScores(int P1Score, int P2Score)
	{
        UIScore.STATE P1State = UIScore.STATE.DEFAULT;
        UIScore.STATE P2State = UIScore.STATE.DEFAULT;

		if(P1Score > -1 && P2Score > -1)
		{
			if (P1Score > P2Score)
			{
                P1State = UIScore.STATE.GREEN;
                P2State = UIScore.STATE.RED_OPP;
			}
			else if (P1Score == P2Score)
			{
                P1State = UIScore.STATE.ORANGE;
                P2State = UIScore.STATE.ORANGE;
			}
			else if (P1Score < P2Score)
			{
                P1State = UIScore.STATE.RED;
                P2State = UIScore.STATE.GREEN_OPP;
			}
		}

        // My score (P1) goes to the right widget and the opponent's score goes to the left one.
        this.rightScore.setScore(P1Score, P1State);
        this.leftScore.setScore(P2Score, P2State);
	}

	public void focus()
	{
		if(this.isFocused)
			return;

		this.isFocused = true;
	}

	public void blur()
	{
		if(!this.isFocused)
			return;

		this.isFocused = false;
	}

	public void OnClickBGRound()
	{
		// The view registered under UIROWTOURNAMENT must be a UIViewRowTournament, because the
		// "as" cast result is used without a check.
		UIViewRowTournament currview = Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIROWTOURNAMENT) as UIViewRowTournament;
		currview.swipeToRound(this);
	}

	public void OnClickBtnRound()
	{
		if(!this.isFinished)
			return;

		if(!this.isFocused)
			return;
	}
}
