/*
 * Controls the expandable main menu button and its five-screen carousel: settings, trophies,
 * statistics, friends and ranking. show and hide tween the menu's width between 520 and the size
 * recorded in Start, swap the opened and closed icon sets when the tween ends, and dispatch
 * show/hide-menu events. UISubHeader's handlers for those events set the menuIsDisplayed flag that
 * toggle, show and hide read. Each screen button sets index, whose setter keeps the previous value
 * in indexFrom and recolours the icons, then navigates with a direction derived from the two.
 * UIManager's nav events step index with wrap-around.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour {

    #region INIT

    public Image icoSettings;
    public Image icoTrophies;
    public Image icoStatistics;
    public Image icoFriends;
    public Image icoRanking;

    public void Start() {
        Singleton<UIManager>.Instance.onMainMenuNavLeft += onMainMenuNavLeft;
        Singleton<UIManager>.Instance.onMainMenuNavRight += onMainMenuNavRight;

        Singleton<AuthManager>.Instance.onAuthLogout += onAuthLogout;
        // Captured once, so hide can tween back to the original width and show can keep the
        // original height.
        btnMainMenuInitialSize = menu.GetComponent<RectTransform>().sizeDelta;
    }

    private Vector2 btnMainMenuInitialSize;

    public void OnDestroy() {
        // A NullReferenceException from any of these lookups is caught and ignored; removals after
        // the line that throws are skipped.
        try {
            Singleton<UIManager>.Instance.onMainMenuNavLeft -= onMainMenuNavLeft;
            Singleton<UIManager>.Instance.onMainMenuNavRight -= onMainMenuNavRight;

            Singleton<AuthManager>.Instance.onAuthLogout -= onAuthLogout;
        } catch(NullReferenceException){

        }
    }
    #endregion

    #region INTERFACE

    public void toggle() {
        if(Singleton<CanvasMainscreen>.Instance.subHeader.menuIsDisplayed) {
            hide();
        }
        else {
            show();
        }
    }

    public GameObject menu;

    public CanvasGroup menuContainerIcons;
    public GameObject menuOpenedIcons;
    public GameObject menuClosedIcons;

    /// <summary>
    /// Hides both icon sets while the width tween runs; showMenuEnd or hideEnd reveals the matching
    /// set when it completes.
    /// </summary>
    void resetMenuIcons() {
        menuOpenedIcons.SetActive(false);
        menuClosedIcons.SetActive(false);
    }

    public void show() {
        if(Singleton<CanvasMainscreen>.Instance.subHeader.menuIsDisplayed)
            return;
        Singleton<AudioManager>.Instance.playAudio("13_Bump_Menu", 1f, false);
        resetMenuIcons();
        // Index 0 matches no icon, so every icon turns white, and the earlier index moves into
        // indexFrom.
        index = 0;
        RectTransform rtr = menu.GetComponent<RectTransform>();
        // Widens the menu to 520 over 0.2 s while keeping its original height.
        DOTween
            .To(()=>rtr.sizeDelta, x=> {rtr.sizeDelta = x;}, new Vector2(520, btnMainMenuInitialSize.y), 0.2f)
            .SetEase(Ease.OutSine)
            .OnComplete(showMenuEnd);

        Singleton<UIManager>.Instance.dispatchShowMenu();
    }

    void showMenuEnd() {
        menuOpenedIcons.SetActive(true);
    }

    public void hide() {
        if(Singleton<CanvasMainscreen>.Instance.subHeader.menuIsDisplayed == false) return;
        resetMenuIcons();
        RectTransform rtr = menu.GetComponent<RectTransform>();
        DOTween
            .To(()=>rtr.sizeDelta, x=> {rtr.sizeDelta = x;}, btnMainMenuInitialSize, 0.2f)
            .SetEase(Ease.OutSine)
            .OnComplete(hideEnd);

        Singleton<UIManager>.Instance.dispatchHideMenu();

    }
    void hideEnd() {
        menuClosedIcons.SetActive(true);
    }

    #endregion

    #region HANDLERS

    /// <summary>
    /// Steps down with wrap-around: 3 gives 2, 1 gives 5, and 0 (a freshly opened menu) also gives
    /// 5.
    /// </summary>
    private void goToLeftScreen() {
        int newIndex = index > 1 ? (index - 1) : 5;
        gotoIndex(newIndex);
    }

    /// <summary>
    /// Steps up with wrap-around: 2 gives 3, 5 gives 1, and 0 gives 1.
    /// </summary>
    private void goToRightScreen() {
        int newIndex = index < 5 ? (index + 1) : 1;
        gotoIndex(newIndex);
    }

    /// <summary>
    /// Routes through the button click handlers, so arrow navigation sets index, highlights and
    /// navigates exactly like a tap; any other value does nothing.
    /// </summary>
    private void gotoIndex(int newIndex) {

        switch(newIndex) {
            case 1:
                OnClickBtnSettings();
                break;
            case 2:
                OnClickBtnTrophies();
                break;
            case 3:
                OnClickBtnStatistics();
                break;
            case 4:
                OnClickBtnFriends();
                break;
            case 5:
                OnClickBtnRanking();
                break;
        }
    }

    private void onMainMenuNavLeft() {
        goToLeftScreen();
    }

    private void onMainMenuNavRight() {
        goToRightScreen();
    }

    private void onAuthLogout() {
        hide();
    }
    #endregion

    #region BUTTONS

    public void OnClickBtnMainMenu() {
        show();
    }

    public int index {
        get {
            return index_;
        }

        // Order matters: indexFrom must capture the old value before it is overwritten, because
        // getDirection compares the two.
        private set {
            indexFrom = index_;
            index_ = value;
            updateIndexColor();
        }
    }

    private int indexFrom;
    private int index_;

    public void updateIndexColor() {

        icoSettings.color = Color.white;
        icoTrophies.color = Color.white;
        icoStatistics.color = Color.white;
        icoFriends.color = Color.white;
        icoRanking.color = Color.white;

        // Highlight colour, RGB 255/238/5 at full opacity.
        Color active = new Color(1f, 238f / 255f, 5f / 255f, 1);
        switch(index) {
            case 1:
                icoSettings.color = active;
                break;
            case 2:
                icoTrophies.color = active;
                break;
            case 3:
                icoStatistics.color = active;
                break;
            case 4:
                icoFriends.color = active;
                break;
            case 5:
                icoRanking.color = active;
                break;
        }
    }

    private UIManager.DIRECTION getDirection()
    {
        // A lower new index gives LEFT, a higher one RIGHT, an equal one NONE. So 2 after 3 is
        // LEFT, 1 after 5 is LEFT, 4 after 0 (the first tap after show) is RIGHT, and 2 after 2 is
        // NONE.
        if ((index == 1 && indexFrom == 5) || (index < indexFrom))
        {
            return UIManager.DIRECTION.LEFT;
        }
        else if ((index == 5 && indexFrom == 1) || (index > indexFrom))
        {
            return UIManager.DIRECTION.RIGHT;
        }
        else
        {
            return UIManager.DIRECTION.NONE;
        }
    }

    public void OnClickBtnShow()
    {
        show();
    }

    public void OnClickBtnBack() {
        hide();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIGAMELIST);
    }

    public void OnClickBtnSettings()
    {
        index = 1;
        UIManager.DIRECTION direction = getDirection();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UISETTINGS, direction);
    }

    public void OnClickBtnTrophies()
    {
        index = 2;
        UIManager.DIRECTION direction = getDirection();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UITROPHIES, direction);
    }

    public void OnClickBtnStatistics()
    {
        index = 3;
        UIManager.DIRECTION direction = getDirection();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UISTATISTICS, direction);
    }

    public void OnClickBtnFriends()
    {
        index = 4;
        UIManager.DIRECTION direction = getDirection();
        (Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIFRIENDSLIST) as UIControllerFriendsList).currentState = UIControllerFriendsList.STATE.RANKING;
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIFRIENDSLIST, direction);
    }

    public void OnClickBtnRanking()
    {
        index = 5;
        UIManager.DIRECTION direction = getDirection();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIRANKING, direction);
    }
    #endregion
}
