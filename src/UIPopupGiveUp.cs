/*
 * Asks the player to confirm giving up, with behaviour decided by the content the UI manager
 * currently shows. In a tournament row it hides the rewards, and confirming opens the
 * end-of-tournament popup. In a score row it shows the current rank and the rank reward for
 * losing, and confirming sends a give-up request. After a successful request, leaveScreen animates
 * the reward into the rank button for ROW games, then returns to the game list.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupGiveUp : UIPopup
{
    public UIButtonText btnRank;
    public GameObject rewardsContainer;
    public GameObject reward1Container;
    public UIButtonText reward1;
    public UIButtonText btnGiveUp;
    public UIButtonText btnClose;

    public override void refresh()
    {
        // The give-up button stays disabled until begin enables it, so it cannot be tapped while
        // the popup opens.
        btnGiveUp.setActive(false);

        if (Singleton<UIManager>.Instance.currentContent == UIManager.UIMENU.UIROWTOURNAMENT)
        {
            rewardsContainer.SetActive(false);
        }
        else if( Singleton<UIManager>.Instance.currentContent == UIManager.UIMENU.UIROWSCORE ) {
            rewardsContainer.SetActive(true);
            reward1.gameObject.SetActive(true);
            reward1.transform.localPosition = Vector3.zero;
            int currentUserRank = Singleton<UserManager>.Instance.currentUser.profile.getRank();
            btnRank.label.text = currentUserRank.ToString();
            reward1.label.text = Singleton<SettingsManager>.Instance.appSettings.getLoseRankReward(Singleton<GameManager>.Instance.currentGame).ToString();

            // DEFY games hide the rewards block that was just filled in.
            if( Singleton<GameManager>.Instance.currentGame.getType() == GameConfig.GAME_TYPE.DEFY ) {
                rewardsContainer.SetActive(false);
            }
        }
    }
    
    public override IEnumerator begin()
    {
        btnGiveUp.setActive(true);
        btnClose.setActive(true);

        yield return 0;
    }

    public void OnClickBtnGiveUp()
    {
        btnGiveUp.setActive(false);
        btnClose.setActive(false);

        // With any other content neither branch runs, and both buttons stay disabled.
        if (Singleton<UIManager>.Instance.currentContent == UIManager.UIMENU.UIROWTOURNAMENT)
        {
            giveUpTournament();
        }
        else if (Singleton<UIManager>.Instance.currentContent == UIManager.UIMENU.UIROWSCORE)
        {
            giveUpGame();
        }
    }

    public void giveUpTournament()
    {
        Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDGAMETOURNAMENT);
    }

    public void giveUpGame()
    {
        TaskGameGiveUp task = Singleton<GameManager>.Instance.giveUpGame(Singleton<GameManager>.Instance.currentGame);
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> {
            new ServerInfoBehaviourMissingGame("MISSING_GAME", Singleton<GameManager>.Instance.currentGame),
        new ServerInfoBehaviourOk() });
        task.onTaskSucceeded += (Task obj) =>
        {
            StartCoroutine(leaveScreen());
        };
        // On failure both buttons come back, so the player can retry or close.
        task.onTaskFailed += (Task sender, Error error) =>
        {
            btnGiveUp.setActive(true);
            btnClose.setActive(true);
        };
    }

    private IEnumerator leaveScreen()
    {
        if (Singleton<GameManager>.Instance.currentGame.getType() == GameConfig.GAME_TYPE.ROW)
        {
            // The jump lasts 0.5s, matching the wait, so the rank label updates as the reward
            // lands. The rank is read from the profile again rather than reusing the value shown
            // in refresh.
            reward1.transform.DOJump(btnRank.transform.position, 3, 1, 0.5f).OnComplete(() =>
            {
                reward1.gameObject.SetActive(false);
            });
            yield return new WaitForSeconds(0.5f);
            btnRank.label.text = Singleton<UserManager>.Instance.currentUser.profile.getRank().ToString();
            // Two yoyo loops scale the button up to 1.25 and back, 0.3s in total.
            btnRank.transform.DOScale(Vector3.one * 1.25f, 0.15f).SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(1.5f);
        }

        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIGAMELIST);
        // Closes the popup one frame after the menu switch, then dispatches a refresh request.
        yield return 0;
        Singleton<UIManager>.Instance.popupClose();
        Singleton<UIManager>.Instance.dispatchRequestRefresh();
    }
}
