/*
 * Runs the sub-header strip: two background banners, left and right nav arrows, and a registry of
 * UITemplate children found in Start. It subscribes to UIManager's menu and popup events; the menu
 * handlers set menuIsDisplayed, and a popup hide triggers refresh. refresh hides every template,
 * activates the sub-header UIManager returns for the current content, and shows or hides the
 * arrows by content type. getTemplate resolves a menu id to a template, with a UIGENERIC fallback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISubHeader : Singleton<UISubHeader>
{
    public enum BgBannerStatus
    {
        None = 0,
        Banner1,
        Banner2
    }

    public bool menuIsDisplayed = false;

    public GameObject BgBanner1;
    public GameObject BgBanner2;

    /// <summary>
    /// The side arrows, which step through the main menu's screens.
    /// </summary>
    public UIButtonNav btnNavLeft;
    public UIButtonNav btnNavRight;

    /// <summary>
    /// Starts as None, the enum default, which ChanceBgBanner treats as a state where neither
    /// banner is tracked.
    /// </summary>
    private BgBannerStatus CurBgBanner;

    private List<UITemplate> templates = new List<UITemplate>();

    #region INIT
    void Start()
    {
        Singleton<UIManager>.Instance.onShowMenu += onShowMenu;
        Singleton<UIManager>.Instance.onHideMenu += onHideMenu;
        Singleton<UIManager>.Instance.onPopupDisplay += onPopupDisplay;
        Singleton<UIManager>.Instance.onPopupHide += onPopupHide;

        foreach (UITemplate template in GetComponentsInChildren<UITemplate>(true))
        {
            if (templates.Contains(template) == false)
            {
                templates.Add(template);
            }
        }

        reset();
        // From None, this turns both banners off and then Banner1 on.
        ChanceBgBanner(BgBannerStatus.Banner1);
    }
    #endregion

    #region DESTROY
    private void OnDestroy()
    {
        try
        {
            Singleton<UIManager>.Instance.onShowMenu -= onShowMenu;
            Singleton<UIManager>.Instance.onHideMenu -= onHideMenu;

            Singleton<UIManager>.Instance.onPopupDisplay -= onPopupDisplay;
            Singleton<UIManager>.Instance.onPopupHide -= onPopupHide;
        }
        catch (NullReferenceException)
        {

        }
    }
    #endregion

    public void ChanceBgBanner(BgBannerStatus newBgBanner)
    {
        // A request for the banner already shown does nothing.
        if (CurBgBanner == newBgBanner)
            return;

        // Neither banner is tracked yet, so both are cleared.
        if (CurBgBanner == BgBannerStatus.None)
        {
            BgBanner1.SetActive(false);
            BgBanner2.SetActive(false);
        }

        switch (CurBgBanner)
        {
            case BgBannerStatus.Banner1:
                BgBanner1.SetActive(false);
                break;
            case BgBannerStatus.Banner2:
                BgBanner2.SetActive(false);
                break;
        }

        // Requesting None leaves both banners off once the current one is cleared.
        switch (newBgBanner)
        {
            case BgBannerStatus.Banner1:
                BgBanner1.SetActive(true);
                break;
            case BgBannerStatus.Banner2:
                BgBanner2.SetActive(true);
                break;
        }

        CurBgBanner = newBgBanner;
    }

    public void preload()
    {
        foreach (UITemplate template in templates)
        {
            template.gameObject.SetActive(true);
        }
    }

    #region HIDE
    public void hideAll()
    {
        foreach (UITemplate template in templates)
        {
            template.gameObject.SetActive(false);
        }
    }
    #endregion

    #region DISPLAY
    public UITemplate getTemplate(UIManager.UIMENU value)
    {

        // A single pass checks both the primary id and the extra ids list, so the first template
        // in child order that covers the value wins. For example, a template listing a screen in
        // ids beats a later template whose id is that screen.
        foreach (UITemplate template in templates)
        {
            if (template.id == value)
            {
                return template;
            }

            if (template.ids.Contains(value))
            {
                return template;
            }
        }

        // Unmatched values fall back to the UIGENERIC template; null is returned only if there is
        // none.
        foreach (UITemplate template in templates)
        {
            if (template.id == UIManager.UIMENU.UIGENERIC)
            {
                return template;
            }
        }

        return null;
    }
    #endregion

    #region REFRESH
    public void refresh()
    {
        // Every template is switched off first, so only the current content's sub-header is left
        // active.
        hideAll();
        Singleton<UIManager>.Instance.getSubHeader(Singleton<UIManager>.Instance.currentContent).gameObject.SetActive(true);

        // Game-flow, shop, customize, gift-machine and connection screens hide both arrows; every
        // other content shows them so the carousel can be stepped.
        switch (Singleton<UIManager>.Instance.currentContent)
        {
            case UIManager.UIMENU.UIGAMEMOD:
            case UIManager.UIMENU.UIGAMEMODMP:
            case UIManager.UIMENU.UIGAMEMODMPSEARCH:
            case UIManager.UIMENU.UIGAMEMODTOURNAMENT:
            case UIManager.UIMENU.UIGAMEMODPRACTICE:
            case UIManager.UIMENU.UICATEGORIES:
            case UIManager.UIMENU.UIQUESTIONS:
            case UIManager.UIMENU.UIROWSCORE:
            case UIManager.UIMENU.UICUSTOMIZE:
            case UIManager.UIMENU.UISHOP:
            case UIManager.UIMENU.UICONNECTSCREEN:
            case UIManager.UIMENU.UICONNECTSIGNUP:
            case UIManager.UIMENU.UICONNECTLOGIN:
            case UIManager.UIMENU.UICONNECTPSEUDO:
            case UIManager.UIMENU.UIROWTOURNAMENT:
            case UIManager.UIMENU.UIGIFTMACHINE:

                hideLeft();
                hideRight();
                break;
            default:
                showLeft();
                showRight();
                break;
        }

    }
    #endregion

    void reset()
    {
    }

    public void showLeft()
    {
        btnNavLeft.gameObject.SetActive(true);
    }
    public void hideLeft()
    {
        btnNavLeft.gameObject.SetActive(false);
    }

    public void showRight()
    {
        btnNavRight.gameObject.SetActive(true);
    }

    public void hideRight()
    {
        btnNavRight.gameObject.SetActive(false);
    }

    public void onShowMenu()
    {
        menuIsDisplayed = true;

    }

    public void onHideMenu()
    {
        menuIsDisplayed = false;
    }

    public void onPopupDisplay()
    {

    }

    public void onPopupHide()
    {
        // Restores the sub-header and arrow visibility for the current content once a popup
        // closes.
        refresh();
    }

    public void OnClickBtnCustomize()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICUSTOMIZE, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnGift()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIREDEEM, UIManager.DIRECTION.RIGHT);
    }
}
