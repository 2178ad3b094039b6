using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs in with Facebook; a player who has no nickname yet is sent to pick one.
/// </summary>
public class UIControllerConnectScreen : UIController
{
	public UIViewConnectScreen getView()
	{
		return base.getView() as UIViewConnectScreen;
	}

	/// <summary>
	/// Listens to this one attempt only, so other logins do not navigate from here.
	/// </summary>
	public void connectWithFacebook()
	{
		AuthManager auth = Singleton<AuthManager>.Instance;
		Action onLogin = null;
		Action<Error> onFailed = null;
		onLogin = () => {
			auth.onAuthLogin -= onLogin;
			auth.onAuthFailed -= onFailed;
			UIManager.UIMENU next = Singleton<UserManager>.Instance.currentUser.getNickname() == string.Empty ? UIManager.UIMENU.UICONNECTPSEUDO : UIManager.UIMENU.UIGAMELIST;
			Singleton<UIManager>.Instance.goTo(next, UIManager.DIRECTION.RIGHT);
		};
		onFailed = (Error error) => {
			auth.onAuthLogin -= onLogin;
			auth.onAuthFailed -= onFailed;
			Singleton<CanvasManager>.Instance.canvasServerInfo.showError(error, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
			getView().refresh();
		};
		auth.onAuthLogin += onLogin;
		auth.onAuthFailed += onFailed;
		auth.loginFacebook();
	}
}
