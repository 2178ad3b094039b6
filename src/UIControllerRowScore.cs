/*
 * Drives the score row screen for the current game. begin and onUpdateCurrentGame stop the running
 * coroutines on controller and view, then start two again. refreshScores pushes both players'
 * scores to the view. refreshRounds rebuilds one row item per game round, newest first, and puts
 * the play button on the newest. The rounds list mirrors the items given to the view, and
 * focusOnRound searches it. F5 or a closing popup can ask the server for the current game again
 * when QuizEngineManager flags that a refresh is needed.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UIControllerRowScore : UIController {
    public GameObject prefabRound;
    public GameObject prefabBtnPlay;

    public UIButtonText btnPlay;

    public List<UIRowScoreRound> rounds = new List<UIRowScoreRound>();

    public UIControllerRowScore() { }

    public UIViewRowScore getView() {
        return base.getView() as UIViewRowScore;
    }

    public UISubHeaderRowscore getSubHeader() {
        return base.getSubHeader() as UISubHeaderRowscore;
    }

    override public void begin() {
        // A pending refresh is started before the rows are rebuilt below.
        if (QuizEngineManager.Instance.needDispatchRefresh) {
            onRefreshRequested();
        }
        UIManager.Instance.previousContent = UIManager.UIMENU.UIGAMELIST;
        onUpdateCurrentGame(true);
        
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.F5)) {
            UIManager.Instance.dispatchRequestRefresh();
        }
    }

    override public void end() {
        
    }

    override protected void onPopupHide() {
        if (!gameObject.activeInHierarchy)
            return;
        if (QuizEngineManager.Instance.needDispatchRefresh) {
            onRefreshRequested();
        }
    }

    override protected void onUpdateCurrentGame(bool updated) {
        if (!gameObject.activeInHierarchy)
            return;
        // Stopping both before restarting keeps two rebuilds from interleaving and adding
        // duplicate items to rounds.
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
        // Pause after clearing; each item then waits 0.1 s, so with 4 rounds the items appear at
        // 0.25, 0.35, 0.45 and 0.55 s and the final view calls run at 0.65 s.
        yield return new WaitForSeconds(0.25f);
        for (int i=GameManager.Instance.currentGame.rounds.Count-1; i>=0; i--) {
            GameRound round = GameManager.Instance.currentGame.rounds[i];
            GameObject go = GameObject.Instantiate(prefabRound);
            UIRowScoreRound item = go.GetComponent<UIRowScoreRound>();
            item.refresh(round);
            // The loop runs from the last index down, so i == Count-1 is its first pass; the play
            // button becomes a child of that newest row.
            if (i == GameManager.Instance.currentGame.rounds.Count-1) { //first item (= last round)
                GameObject prBtn = Instantiate(prefabBtnPlay);
                btnPlay = prBtn.GetComponent<UIButtonText>();
                btnPlay.transform.SetParent(go.transform);
            }
            getView().refreshRound(item);
            rounds.Add(item);
            yield return new WaitForSeconds(0.1f);
        }
        getView().refreshBtnPlay();
        getView().refreshDotsAlpha(false);
        getView().focusOnCurrentRound();
    }

    public IEnumerator refreshScores() {
        // Waits one frame before reading the scores.
        yield return 0;
        Game currentGame = GameManager.Instance.currentGame;
        int P1Score = currentGame.getScore(currentGame.myIndex());
        int P2Score = currentGame.getScore(currentGame.opponentIndex());
        getView().refreshScores(P1Score, P2Score);
    }

    public void play() {
        // A game that can still give this user a reward opens the end-game popup instead of
        // starting a new versus round.
        if (GameManager.Instance.currentGame.canHaveReward(UserManager.myId())) {
            UIManager.Instance.popupShow(UIManager.UIPOPUP.UIENDGAME);
        } else {
            GameManager.Instance.versus(GameManager.Instance.currentGame);
        }
    }

    public void focusOnRound(int index) {
        foreach (UIRowScoreRound round in rounds) {
            // Maps a position index from the view to the item at that position and stops at the
            // first match; if nothing matches, focus stays as it was.
            if (getView().getRoundPositionIndex(round) == index) {
                focusOnRound(round);
                break;
            }
        }
    }

    public void focusOnRound(UIRowScoreRound _round) {
        foreach (UIRowScoreRound round in rounds) {
            // Items are matched by their game round index: the ones that match are focused and all
            // the others are blurred.
            if (round.linkedGameRound.index == _round.linkedGameRound.index) {
                round.focus();
            } else {
                round.blur();
            }
        }
    }

}
