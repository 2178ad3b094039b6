using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs in by email; a player who has no nickname yet is sent to pick one.
/// </summary>
public class UIControllerConnectLogin : UIController
{
	public UIViewConnectLogin getView()
	{
		return base.getView() as UIViewConnectLogin;
	}

	public void login(string email, string password)
	{
		Task task = Singleton<AuthManager>.Instance.loginEmail(email, password);
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task sender) => {
			UIManager.UIMENU next = Singleton<UserManager>.Instance.currentUser.getNickname() == string.Empty ? UIManager.UIMENU.UICONNECTPSEUDO : UIManager.UIMENU.UIGAMELIST;
			Singleton<UIManager>.Instance.goTo(next, UIManager.DIRECTION.RIGHT);
		};
		// The view's refresh brings the disabled button back.
		task.onTaskFailed += (Task sender, Error error) => {
			getView().refresh();
		};
	}
}
