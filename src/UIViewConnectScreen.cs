/*
 * Entry screen with three choices: the Facebook connection goes through the controller, while
 * signup and login slide right to their own form views.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIViewConnectScreen : UIView 
{
    public Text lblSignup;
    public Text lblSignin;

    public UIButtonText btnFacebook;
    public UIButtonText btnSignup;
    public UIButtonText btnLogin;
    
    public UIControllerConnectScreen getController()
    {
        return base.getController() as UIControllerConnectScreen;
    }

    public void OnClickBtnFacebook()
    {
        // Only the Facebook path calls the controller; the other two buttons just change the view.
        getController().connectWithFacebook();
    }

    public void OnClickBtnSignup()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICONNECTSIGNUP, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnLogin()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICONNECTLOGIN, UIManager.DIRECTION.RIGHT);
    }
}
