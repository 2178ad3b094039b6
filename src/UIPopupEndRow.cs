/*
 * End-of-round popup: refresh hides the button and the row, and picks a "perfect" or plain end
 * title for the round chosen by gameRoundIndex. Begin pops in the title and the row, then counts
 * the right score up to the current score. It then navigates to the row-score view, spins the row
 * and shows its ends-in labels. Finally goToRowscore hands the row widget and score to that view
 * and closes the popup.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UIPopupEndRow : UIPopup
{
	public Text txtTitle;

	/// <summary>
	/// Static and read by both refresh and begin, so it must be set before the popup opens.
	/// </summary>
	public static int gameRoundIndex = 0;

	public UIRowScoreRound rowScoreRound;
	public UIButton btnOK;

	public override void refresh()
	{
		btnOK.gameObject.SetActive(false);
		txtTitle.color = new Color(1f,216/255f,3/255f,0);
		txtTitle.transform.localScale = Vector3.zero;

		GameRound gameRound = Singleton<GameManager>.Instance.currentGame.getRound(gameRoundIndex);

		if (gameRound.isPerfect(Singleton<GameManager>.Instance.currentGame.myIndex()))
		{
			txtTitle.text = TextManager.GetText("popup_end_row_perfect");
		}
		else
		{
			txtTitle.text = TextManager.GetText("popup_end_row_end");
		}

		rowScoreRound.gameObject.SetActive(true);
		rowScoreRound.reset ();
		rowScoreRound.transform.localPosition = new Vector3(0,-100,0);
		rowScoreRound.transform.localScale = Vector3.zero;

		rowScoreRound.leftScore.setScore(-1, UIScore.STATE.DEFAULT);
		rowScoreRound.rightScore.setScore(-1, UIScore.STATE.DEFAULT);
		rowScoreRound.lblEndsIn.gameObject.SetActive(false);
		rowScoreRound.lblEndsValue.gameObject.SetActive(false);

		btnOK.setActive(false);
	}

	public override IEnumerator begin ()
	{
		yield return 0;
		rowScoreRound.lblEndsIn.gameObject.SetActive(false);
		rowScoreRound.lblEndsValue.gameObject.SetActive(false);

		GameRound gameRound = Singleton<GameManager>.Instance.currentGame.getRound (gameRoundIndex);

		txtTitle.DOColor(new Color(1f,216/255f,3/255f,1f), 0.1f).SetEase(Ease.InSine);
		txtTitle.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);

		yield return new WaitForSeconds(0.5f);

		Sequence rsSequence = DOTween.Sequence ();
		rsSequence.Append(rowScoreRound.transform.DOScale(Vector3.one * 1.25f, 0.1f).SetEase(Ease.OutSine));
		rsSequence.Append(rowScoreRound.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack));
		yield return new WaitForSeconds(1f);

		Transform trEndscore = rowScoreRound.rightScore.transform;
		int score = Singleton<CanvasMainscreen>.Instance.content.getQuestions().currentScore;
		// The loop is inclusive, so a score of 3 shows 0, 1, 2, 3: four steps of 0.2 s, or 0.8 s
		// in all.
		for (int i = 0 ; i <= score; i++)
		{
			rowScoreRound.rightScore.setScore(i, UIScore.STATE.DEFAULT);
			trEndscore.localScale = new Vector3 (1.2f,1.2f,1.2f);
			trEndscore.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);

			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(1f);

		// The navigation happens before the spin and the label reveal; the popup stays open until
		// goToRowscore closes it.
		Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIROWSCORE);

		yield return new WaitForSeconds(1f);

		// Adds a full turn on the local Y axis over 0.4 s; the labels and refresh below come at
		// 0.2 s, halfway through it.
		rowScoreRound.transform.DORotate(new Vector3(0,360,0), 0.4f, RotateMode.LocalAxisAdd);
		
		yield return new WaitForSeconds(0.2f);

		rowScoreRound.lblEndsIn.gameObject.SetActive(true);
		rowScoreRound.lblEndsValue.gameObject.SetActive(true);
		rowScoreRound.refresh (gameRound);

		yield return new WaitForSeconds(1f);

		StartCoroutine(goToRowscore (score));
	}

	public IEnumerator goToRowscore (int score) {
		UIViewRowScore view = Singleton<UIManager>.Instance.getView (UIManager.UIMENU.UIROWSCORE) as UIViewRowScore;
		// The view receives this popup's row widget and final score before the popup closes one
		// frame later.
		view.prepareRound (rowScoreRound, score);

		yield return 0;
		Singleton<UIManager>.Instance.popupClose();
	}

}
