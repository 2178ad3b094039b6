/*
 * End-of-game popup. It asks the game manager to finish the current game while the victory or
 * defeat title plays, then shows the rank reward and a button to collect it. The task callback and
 * the end of begin each set a flag, and checkDisplayRewards starts displayRewards only once both
 * are set, because the reward shown comes from the task. Collecting runs getRewards, which updates
 * the labels and installs the returned user. It then opens the watch-ad popup or goes home.
 * refresh must run before begin, since it resets both flags and the start values.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Tweening = DG.Tweening;

public class UIPopupEndGame : UIPopup {

    public Text txtTitle;
    public UILabelGold lblGold;
    public UILabelRank lblRank;
    public UIButtonText btnGetIt;
    public GameObject rewardsContainer;    
    public GameObject reward3Container;
    public UIButtonText reward3;

    /// <summary>
    /// Filled in the finish-game task callback and read by displayRewards.
    /// </summary>
    UserReward rewardTask;
    User userTask;

    /// <summary>
    /// Completion handshake between the server task and begin; each stays false until its side
    /// reports.
    /// </summary>
    bool taskEnded = false;
    bool beginEnded = false;

    public GameObject LoserContainer;
    public GameObject WinnerContainer;

    /// <summary>
    /// Gold and rank of the current user captured in refresh and written to the labels until
    /// getRewards changes them.
    /// </summary>
    int startGold;
    int startRank;

    public override void refresh()
    {
        // The labels' update flags are turned off here and only turned back on in getRewards.
        lblGold.update = false;
        lblRank.update = false;

        startGold = Singleton<UserManager>.Instance.currentUser.currency.getGold();
        startRank = Singleton<UserManager>.Instance.currentUser.profile.getRank();

        lblGold.label.text = startGold.ToString();
        lblRank.label.text = startRank.ToString();

        //title color
        txtTitle.color = new Color(1.0f, 0.8509804f, 0.011764706f, 0.0f);
        // The title starts fully transparent at five times its size. begin fades its alpha to 1 in
        // 0.1 s and shrinks it to scale 1 in 0.5 s.
        txtTitle.transform.localScale = Vector3.one * 5.0f;

        taskEnded = false;
        beginEnded = false;

        rewardsContainer.SetActive(false);        
        reward3Container.SetActive(false);
        reward3.gameObject.SetActive(true);
        //the left button in 0 position
        reward3.transform.localPosition = Vector3.zero;
        btnGetIt.setActive(true);
        // The collect button is enabled but hidden; displayRewards reveals it.
        btnGetIt.gameObject.SetActive(false);

        LoserContainer.SetActive(false);
        WinnerContainer.SetActive(false);
    }

    public override IEnumerator begin()
    {
        // The finish request starts before the one-second wait, so it runs alongside the intro.
        // The server info canvas gets two behaviours for this task: one built from the
        // "MISSING_GAME" key and the current game, and one for retry, cancel or home.
        TaskGameFinish task = Singleton<GameManager>.Instance.finishGame(Singleton<GameManager>.Instance.currentGame);
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour>() { new ServerInfoBehaviourMissingGame("MISSING_GAME", Singleton<GameManager>.Instance.currentGame), new ServerInfoBehaviourRetryCancelHome()  });
        task.onTaskSucceeded += delegate (Task obj) {
            rewardTask = task.request.reward;
            userTask = task.request.user;
            endTask();
        };
        

        yield return new WaitForSeconds(1.0f);
       
        // hasWin picks the shown container here and, below, the title text.
        if (Singleton<GameManager>.Instance.currentGame.hasWin(UserManager.myId()))
        {
            LoserContainer.SetActive(false);
            WinnerContainer.SetActive(true);
        }
        else
        {
            LoserContainer.SetActive(true);
            WinnerContainer.SetActive(false);
        }

        if (Singleton<GameManager>.Instance.currentGame.hasWin(UserManager.myId()))
        {
            txtTitle.text = TextManager.GetText("popup_end_game_victory").ToUpper();                        
        }
        else
        {
            txtTitle.text = TextManager.GetText("popup_end_game_defeat").ToUpper();
        }

        if (Singleton<GameManager>.Instance.currentGame.hasGiveUp(UserManager.myId()))
        {
            Singleton<AudioManager>.Instance.playAudio("Victory", 1, false);
        }
        else if (Singleton<GameManager>.Instance.currentGame.hasWin(UserManager.myId()))
        {
            Singleton<AudioManager>.Instance.playAudio("Victory", 1, false);
        }
        else
        {
            Singleton<AudioManager>.Instance.playAudio("Victory", 1, false);
        }

        Tweening.DOTween.To(() => txtTitle.color, x => txtTitle.color = x, new Color(1.0f, 0.8509804f, 0.011764706f, 1.0f), 0.1f).SetEase(Tweening.Ease.InSine);
        Tweening.DOTween.To(() => txtTitle.transform.localScale, x => txtTitle.transform.localScale = x, Vector3.one, 0.5f).SetEase(Tweening.Ease.OutExpo);

        yield return new WaitForSeconds(0.1f);
        
        // Marks the intro as done about 1.1 s after begin starts; whichever of this and the task
        // callback comes second starts displayRewards.
        endBegin();
    }

    //called when task is succeded
    void endTask()
    {
        taskEnded = true;
        checkDisplayRewards();
    }

    //called when begin animation is ended
    void endBegin()
    {
        beginEnded = true;
        checkDisplayRewards();
    }

    //end game should wait task and begin because the reward is 
    //updated in the call back of the task
    void checkDisplayRewards()
    {
        // Example: if the task succeeds at 0.4 s, endTask returns here because beginEnded is still
        // false, and endBegin at about 1.1 s starts the rewards. If the task succeeds at 3 s,
        // endBegin returns here and endTask starts them.
        if (!taskEnded || !beginEnded)//não está sincronizado
        {
            return;
        }
        //sincronizado

        StartCoroutine(displayRewards());
        
    }
    
    public override void OnClickBtnOK()
    {

        btnGetIt.setActive(false);
        StartCoroutine(getRewards());
        // BgSound is told OnMainMenu right away, while getRewards is still animating.
        Singleton<BgSound>.Instance.OnMainMenu();

    }

    IEnumerator displayRewards()
    {

        // DEFY games show no reward and only the button appears; for other types, a give-up loss
        // also skips the rank reward.
        if (Singleton<GameManager>.Instance.currentGame.getType() == GameConfig.GAME_TYPE.DEFY)
        {

        }
        else
        {
            //if is not a give up
            if (Singleton<GameManager>.Instance.currentGame.getUserState(UserManager.myId()) != GameConfig.GAME_USER_STATE.LOSE_GIVE_UP)
            {                
                    //show rank reward
                    rewardsContainer.SetActive(true);
                    reward3Container.gameObject.SetActive(true);

                    // rewardTask is set by now, because this coroutine starts only after the task
                    // callback.
                    reward3.label.text = rewardTask.getRank().ToString();

                    reward3Container.transform.localPosition = new Vector3(reward3Container.transform.localPosition.x, -1136.0f, 0.0f);
                    Tweening.DOTween.To(() => reward3Container.transform.localPosition, x => reward3Container.transform.localPosition = x, new Vector3(reward3Container.transform.localPosition.x, -140.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);
                    
                    yield return new WaitForSeconds(0.6f);
                }
        }

        //show button    
        btnGetIt.gameObject.SetActive(true);

        // Whatever branch ran, the button slides from y -1136 to -450 in 0.5 s.
        btnGetIt.transform.localPosition = new Vector3(0.0f, -1136.0f, 0.0f);
        Tweening.DOTween.To(() => btnGetIt.transform.localPosition, x => btnGetIt.transform.localPosition = x, new Vector3(0f, -450.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);

    }


    IEnumerator getRewards()
    {
        // Turned back on so the labels may change from the values set in refresh.
        lblGold.update = true;
        lblRank.update = true;

        // Only CLASSIC games animate the rank reward; other types go straight to the 0.8 s pause.
        if (Singleton<GameManager>.Instance.currentGame.getType() == GameConfig.GAME_TYPE.CLASSIC)
        {
            //if is a give up and has lose giveup")
            if (Singleton<GameManager>.Instance.currentGame.getUserState(UserManager.myId()) == GameConfig.GAME_USER_STATE.LOSE_GIVE_UP)
            {
                // A give-up loss only plays the sound and sets the rank label, with no gold
                // update, jump or pulse.
                Singleton<AudioManager>.Instance.playAudio("44_Reward_Camembert", 1, false);

                int score = Singleton<UserManager>.Instance.currentUser.profile.getRank();
                lblRank.label.text = score.ToString();
            }
            else //qualquer outro caso
            {
                //earned gold
                yield return new WaitForSeconds(0.5f);

                // After the 0.5 s wait, the gold label is updated and the reward button jumps to
                // the rank label in 0.5 s. The rank label is then updated and pulses to 1.25 at
                // 0.15 s each way, followed by a 0.5 s pause.
                lblGold.label.text = Singleton<UserManager>.Instance.currentUser.currency.getGold().ToString();

                Tweening.ShortcutExtensions.DOJump(reward3.transform, lblRank.transform.position, 3, 1, 0.5f).OnComplete(delegate { 
                    reward3.gameObject.SetActive(false);
                });

                yield return new WaitForSeconds(0.5f);

                Singleton<AudioManager>.Instance.playAudio("44_Reward_Camembert", 1, false);

                int score = Singleton<UserManager>.Instance.currentUser.profile.getRank();
                lblRank.label.text = score.ToString();

                Tweening.ShortcutExtensions.DOScale(lblRank.transform, Vector3.one * 1.25f, 0.15f).SetLoops(2, Tweening.LoopType.Yoyo);

                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return new WaitForSeconds(0.8f);
        //set user
        if (userTask != null) { Singleton<UserManager>.Instance.setCurrentUser(userTask); }
        // The returned user, when the task gave one, is installed before the next screen is
        // chosen: the watch-ad popup if the ad manager allows it, otherwise home.
        if (Singleton<HeyzapManager>.Instance.canShowWatchAdLayer())
        {            
            Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDGAMEWATCHAD);
        }
        else
        {
            Singleton<UIManager>.Instance.goToHome();
        }

        yield return 0;
    }
}
