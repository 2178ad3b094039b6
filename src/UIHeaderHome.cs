/*
 * Home header whose buttons send the UI manager to the settings, trophies or ranking screen, each
 * with a RIGHT transition direction, or ask it to dispatch a refresh request.
 */
using UnityEngine;
using UnityEngine.UI;
using Tweening = DG.Tweening;

public class UIHeaderHome : UITemplate
{
    public void OnClickBtnSettings()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UISETTINGS, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnTrophies()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UITROPHIES, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnRanking()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIRANKING, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnRefresh()
    {
        Singleton<UIManager>.Instance.dispatchRequestRefresh();
    }
}
