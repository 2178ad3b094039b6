using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates an account by email; a new account goes on to pick its nickname.
/// </summary>
public class UIControllerConnectSignup : UIController
{
	public UIViewConnectSignup getView()
	{
		return base.getView() as UIViewConnectSignup;
	}

	public void createAccount(string email, string password)
	{
		Task task = Singleton<AuthManager>.Instance.signupEmail(email, password);
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task sender) => {
			Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICONNECTPSEUDO, UIManager.DIRECTION.RIGHT);
		};
		// The view's refresh brings the disabled button back.
		task.onTaskFailed += (Task sender, Error error) => {
			getView().refresh();
		};
	}
}
