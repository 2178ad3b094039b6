/*
 * Plays the end-of-round popup for a tournament row. refresh hides and zeroes every animated
 * element and resets the round row. begin then runs as a coroutine: it fades in the title, pops
 * the row, and counts the player's score up on the right. Once the tournament is no longer
 * waiting, it also counts the opponent's score up on the left. It then switches the menu to the
 * row tournament view, spins the row and refreshes it with the last tournament round.
 * goToRowtournament hands the row over to that view and closes the popup. The round label comes
 * from the static gameRoundIndex, which has to be set before the popup refreshes.
 */
using ZenveVik.Utils;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupEndRowTournament : UIPopup
{
    public Image bg;
    public Text txtTitle;
    public Text txtPlayerLeft;
    public Text txtPlayerRight;
    public Sprite dotDefault;
    public Sprite dotLose;
    public List<Image> dotsRight = new List<Image>();
    /// <summary>
    /// Zero-based but shown one-based, so an index of 2 reads as round 3.
    /// </summary>
    public static int gameRoundIndex;
    public UIRowTournamentRound rowTournamentRound;
    public UIButton btnOK;

    public override void refresh()
    {
        btnOK.gameObject.SetActive(false);
        bg.transform.localScale = Vector3.zero;
        // Same yellow as the target colour in begin but with alpha 0, so the fade only changes
        // opacity.
        txtTitle.color = new Color(1f, 217 / 255f, 3 / 255f, 0f);
        txtTitle.transform.localScale = Vector3.zero;

        txtTitle.text = TextManager.GetText("popup_end_row_end");

        rowTournamentRound.gameObject.SetActive(true);
        rowTournamentRound.reset();
        rowTournamentRound.transform.localPosition = new Vector3(0, -190f, 0);
        rowTournamentRound.transform.localScale = Vector3.zero;

        // Both scores start at -1, before the count-up loops in begin, which start from 0.
        rowTournamentRound.leftScore.setScore(-1, UIScore.STATE.DEFAULT);
        rowTournamentRound.rightScore.setScore(-1, UIScore.STATE.DEFAULT);

        rowTournamentRound.txtRound.text = StringUtils.Format(TextManager.GetText("row_score_round_number"), gameRoundIndex + 1).ToUpper();
        txtPlayerLeft.gameObject.SetActive(false);

        btnOK.setActive(false);
    }

    public override IEnumerator begin()
    {
        // Waits one frame before reading the tournament data and starting the tweens.
        yield return 0;

        TournamentGameUser gameRound = Singleton<UserManager>.Instance.currentUser.tournaments.tournament.getLastTournamentUser();

        DOTween.To(() => txtTitle.color, x => txtTitle.color = x, new Color(1f, 217 / 255f, 3 / 255f, 1f), 0.1f).SetEase(Ease.InSine);
        DOTween.To(() => {
            return txtTitle.transform.localScale; }, x => { txtTitle.transform.localScale = x; }, Vector3.one, 0.2f).SetEase(Ease.OutBack);

        yield return new WaitForSeconds(0.5f);

        Sequence rsSequence = DOTween.Sequence();
        rsSequence.Append(DOTween.To(() => {
            // Overshoots to 1.25 in 0.1s, then settles back to 1 over 0.25s, giving a pop.
            return rowTournamentRound.transform.localScale; }, x => { rowTournamentRound.transform.localScale = x; }, Vector3.one * 1.25f, 0.1f).SetEase(Ease.OutSine));
        rsSequence.Append(DOTween.To(() => {
            return rowTournamentRound.transform.localScale; }, x => { rowTournamentRound.transform.localScale = x; }, Vector3.one, 0.25f).SetEase(Ease.OutBack));
        // Adds a full turn over 10 seconds. The coroutine does not wait for it, so the background
        // keeps turning through every step below.
        bg.transform.DOLocalRotate(new Vector3(0, 0, 360), 10f, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);

        yield return new WaitForSeconds(1f);

        DOTween.To(() => {
            return bg.transform.localScale; }, x => { bg.transform.localScale = x; }, Vector3.one * 1.5f, 1.5f).SetEase(Ease.OutBack);

        Transform trEndscore = rowTournamentRound.rightScore.transform;
        int score = gameRound.getMyScore();
        
        bool isFinished = false;

        // The bound is inclusive: a score of 3 shows 0, 1, 2, 3, which is four steps of 0.2s each,
        // so the count takes 0.2 × (score + 1) seconds.
        for (int i = 0; i <= score; i++)
        {
            rowTournamentRound.rightScore.setScore(i, UIScore.STATE.DEFAULT);
            // Each step bumps the score to 1.2 and tweens it back to 1 over 0.25s. That is longer
            // than the 0.2s wait, so consecutive bumps overlap.
            trEndscore.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            DOTween.To(() => { return trEndscore.localScale; }, x => { trEndscore.localScale = x; }, Vector3.one, 0.25f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);
        
        // The opponent's score is only revealed when the tournament state is anything but WAITING.
        // isFinished records this for the row refresh below.
        if(Singleton<TournamentManager>.Instance.getState() != GameConfig.TOURNAMENT_USER_STATE.WAITING)
        {
            isFinished = true;
            txtPlayerLeft.gameObject.SetActive(true);
            int scoreOpp = gameRound.getOpponentScore();
            trEndscore = rowTournamentRound.leftScore.transform;

            for (int i = 0; i <= scoreOpp; i++)
            {
                rowTournamentRound.leftScore.setScore(i, UIScore.STATE.DEFAULT);
                // trEndscore is now the left score, the one counting.
                trEndscore.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                DOTween.To(() => { return trEndscore.localScale; }, x => { trEndscore.localScale = x; }, Vector3.one, 0.25f).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(1f);
        }



        // The view switch happens while the popup is still open. The row is refreshed 0.2s into
        // its 0.4s spin, so the new content appears mid-turn.
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIROWTOURNAMENT);
        yield return new WaitForSeconds(1f);
        rowTournamentRound.transform.DORotate(new Vector3(0, 360, 0), 0.4f, RotateMode.LocalAxisAdd);        

        yield return new WaitForSeconds(0.2f);
        

        rowTournamentRound.refresh(gameRound, isFinished);

        yield return new WaitForSeconds(1f);
        // Runs as its own coroutine and passes the player's score, not the opponent's.
        StartCoroutine(goToRowtournament(score));
    }

    public IEnumerator goToRowtournament(int score)
    {
        // Moves the row up from -190 to -100 before the view takes it over.
        rowTournamentRound.transform.localPosition = new Vector3(0, -100f, 0);
        UIViewRowTournament view = Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIROWTOURNAMENT) as UIViewRowTournament;
        view.prepareRound(rowTournamentRound, score);

        yield return 0;

        DOTween.To(() => { return bg.transform.localScale; }, x => { bg.transform.localScale = x; }, Vector3.zero, 0.2f).SetEase(Ease.InSine);
        Singleton<UIManager>.Instance.popupClose();
    }
}
