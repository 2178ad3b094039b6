/*
 * Sign-out confirmation popup. Its button is disabled while the popup opens and enabled once begin
 * runs. A click disables it again and pushes a logout to the server; on success or failure alike
 * the user is logged out locally, the menu is hidden, the popup closes and the connect screen is
 * shown.
 */
using System.Collections;
using UnityEngine;

public class UIPopupSignOut : UIPopup
{
    public UIButtonText btnSignOut;

    public void signOut()
    {
        TaskAccountPushLogout task = new TaskAccountPushLogout();
        task.onTaskSucceeded += delegate(Task sender)
        {
            StartCoroutine(leaveScreen());
        };

        // Failure ends the same way as success, so a server error does not keep the user signed in
        // locally.
        task.onTaskFailed += delegate(Task sender, Error error)
        {
            StartCoroutine(leaveScreen());
        };

        task.execute();
    }

    IEnumerator leaveScreen()
    {
        Singleton<AuthManager>.Instance.logout();

        Singleton<UIManager>.Instance.dispatchHideMenu();
        Singleton<UIManager>.Instance.popupClose();
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICONNECTSCREEN);
        yield return 0;
    }

    public override void refresh()
    {
        btnSignOut.setActive(false);
    }

    public override IEnumerator begin()
    {
        btnSignOut.setActive(true);
        yield return 0;
    }

    public void OnClickBtnSignOut()
    {
        this.btnSignOut.setActive(false);
        this.signOut();
    }
}
