/*
 * Keeps a generic header in step with app-wide events. Start subscribes four handlers on the user
 * and UI managers, and OnDestroy removes them. refresh shows the header and decides whether the
 * logo is visible. The joker button is hidden on every path here that touches it: when a quest is
 * displayed, when it is hidden, and when the header is refreshed.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIHeaderGeneric : UITemplate
{
    public GameObject btnJoker;
    public Image logo;

    override public void Start()
    {
        Singleton<UserManager>.Instance.onUpdateUser += onUpdateUser;
        Singleton<UIManager>.Instance.onQuestDisplay += onQuestDisplay;
        Singleton<UIManager>.Instance.onQuestHide += onQuestHide;
        Singleton<UIManager>.Instance.onAppIsReady += onAppIsReady;
    }

    public void OnDestroy()
    {
        // A NullReferenceException raised while unsubscribing is swallowed so destruction goes on,
        // but any handlers after the failing line stay subscribed.
        try
        {
            Singleton<UserManager>.Instance.onUpdateUser -= onUpdateUser;
            Singleton<UIManager>.Instance.onQuestDisplay -= onQuestDisplay;
            Singleton<UIManager>.Instance.onQuestHide -= onQuestHide;
            Singleton<UIManager>.Instance.onAppIsReady -= onAppIsReady;
        }
        catch (System.NullReferenceException) { }
    }

    public void onAppIsReady()
    {
        if (Singleton<UserManager>.Instance.currentUser == null)
        {
            return;
        }
    }

    public void onUpdateUser()
    {
    }

    public void onQuestDisplay()
    {
        btnJoker.SetActive(false);
    }

    public void onQuestHide()
    {
        toggleMarker(UIManager.UIMENU.UIGENERIC);
    }

    public void toggleMarker(UIManager.UIMENU idTo = UIManager.UIMENU.UIGENERIC)
    {
        btnJoker.SetActive(false);
    }


    public override void refresh(UIManager.UIMENU idTo, UIManager.UIMENU idFrom)
    {
        base.refresh(idTo, idFrom);
        gameObject.SetActive(true);

        // The logo is switched on first and switched off again at the end only if the main-screen
        // header reports its back button, so a refresh never leaves both showing.
        logo.gameObject.SetActive(true);

        toggleMarker(idTo);

        if (Singleton<CanvasMainscreen>.Instance.header.isBtnBackDisplayed) { logo.gameObject.SetActive(false); }
    }

    public override IEnumerator begin()
    {
        yield return 0;
    }

    public void OnClickBtnObjectives()
    {
        Singleton<UIManager>.Instance.dispatchDisplayQuest();
    }
}
