/*
 * Drives the tournament row screen in the same way as the score row, with its data taken from
 * TournamentManager. refreshRounds adds the previous games as finished rows, newest first, then
 * the current game as the last unfinished row, which carries the play button. The score view gets
 * a single value, the user's tournament life. play picks the next screen from the tournament user
 * state.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UIControllerRowTournament : UIController {
    public GameObject prefabRound;
    public GameObject prefabBtnPlay;

    public UIButtonText btnPlay;

    public List<UIRowTournamentRound> rounds = new List<UIRowTournamentRound>();

    public UIControllerRowTournament() { }

    public UIViewRowTournament getView() {
        return base.getView() as UIViewRowTournament;
    }

    override public void begin() {
        if (QuizEngineManager.Instance.needDispatchRefresh) {
            onRefreshRequested();
        }
        UIManager.Instance.previousContent = UIManager.UIMENU.UIGAMELIST;
        // This call does the first build; begin also sets the game list as the screen to go back
        // to.
        onUpdateCurrentGame(true);
        
    }

    override protected void onPopupHide() {
        if (!gameObject.activeInHierarchy)
            return;
        if (!UIManager.Instance.isPopupDisplayed(UIManager.UIPOPUP.UIENDROW)) {
        }
        if (QuizEngineManager.Instance.needDispatchRefresh) {
            onRefreshRequested();
        }
    }

    override protected void onUpdateCurrentGame(bool updated) {
        if (!gameObject.activeInHierarchy)
            return;
        // Stopping both before restarting keeps an earlier rebuild from adding rows alongside the
        // new one.
        StopAllCoroutines();
        getView().StopAllCoroutines();

        getView().onUpdateCurrentGame();

        StartCoroutine(refreshScores());
        StartCoroutine(refreshRounds());
    }

    override protected void onRefreshRequested() {
        if (!gameObject.activeInHierarchy)
            return;
        if (UIManager.Instance.isPopupDisplayed(UIManager.UIPOPUP.NONE))
            return;
        // The refresh task goes to the server-info canvas with an Ok behaviour, and
        // QuizEngineManager is then told the request was dispatched.
        TaskGameGet task = GameManager.Instance.refreshCurrentGame();
        CanvasManager.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour>{new ServerInfoBehaviourOk()});
        QuizEngineManager.Instance.dispatchRequestDone();
    }

    public IEnumerator refreshRounds() {
        rounds.Clear();
        getView().clearRounds();
        yield return new WaitForSeconds(0.25f);
        // Example: with 3 previous games, indices 2, 1 and 0 are added in that order, then the
        // current game as the fourth row.
        int tCount = TournamentManager.Instance.getPreviousGames().Count;
        for (int i=tCount-1; i>=0; i--) {
            TournamentGameUser round = TournamentManager.Instance.getPreviousGames()[i];
            addRound(round, true, false);
            yield return new WaitForSeconds(0.1f);
        }
        // The current game is added last, as unfinished and with the play button as its child.
        addRound(TournamentManager.Instance.getCurrentGame(), false, true);
        yield return new WaitForSeconds(0.1f);
        getView().refreshBtnPlay();
        getView().refreshDotsAlpha(false);
        getView().focusOnCurrentRound();
    }

    /// <summary>
    /// Instantiates one round item, fills it and, if asked, parents the play button under it and
    /// stores it in btnPlay. It then registers the item with the view and the rounds list. It never
    /// waits; refreshRounds does the pacing.
    /// </summary>
    private void addRound(TournamentGameUser round, bool isFinished, bool addPlayBtn) {
        GameObject go = GameObject.Instantiate(prefabRound);
        UIRowTournamentRound item = go.GetComponent<UIRowTournamentRound>();
        item.refresh(round, isFinished);
        if (addPlayBtn) {
            GameObject prBtn = Instantiate(prefabBtnPlay);
            btnPlay = prBtn.GetComponent<UIButtonText>();
            btnPlay.transform.SetParent(go.transform);
        }
        getView().refreshRound(item);
        rounds.Add(item);
    }

    public IEnumerator refreshScores() {
        yield return 0;
        // The tournament score is the life value from the current user's tournament data.
        int P1Score = UserManager.Instance.currentUser.tournaments.tournament.getLife();
        getView().refreshScores(P1Score);
    }
    
    public void play() {
        // Three states lead somewhere: picking a favourite category opens the categories screen,
        // and the result and finish states each open a popup. Any other state does nothing.
        switch(TournamentManager.Instance.getState()) {
            case GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY: {
                // The mode is set before goTo so that UIViewCategories.refresh reads the
                // tournament game's categories instead of the normal game's last round.
                UIControllerCategories.currentMode = UIControllerCategories.MODE.TOURNAMENT;
                UIManager.Instance.goTo(UIManager.UIMENU.UICATEGORIES, UIManager.DIRECTION.RIGHT);
                break;
            }
            case GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT: {
                UIManager.Instance.popupShow(UIManager.UIPOPUP.UIENDROWTOURNAMENT);
                break;
            }
            case GameConfig.TOURNAMENT_USER_STATE.FINISH: {
                UIManager.Instance.popupShow(UIManager.UIPOPUP.UIENDGAMETOURNAMENT);
                break;
            }
        }
        
    }

    public void focusOnRound(int index) {
        foreach (UIRowTournamentRound round in rounds) {
            if (getView().getRoundPositionIndex(round) == index) {
                focusOnRound(round);
                break;
            }
        }
    }

    public void focusOnRound(UIRowTournamentRound _round) {
        foreach (UIRowTournamentRound round in rounds) {
            // Rows are matched by the getIndex of their linked tournament game; matches are
            // focused, all others blurred.
            if (round.linkedGameRound.getIndex() == _round.linkedGameRound.getIndex()) {
                round.focus();
            } else {
                round.blur();
            }
        }
    }
}
