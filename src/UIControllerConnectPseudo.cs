using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets the nickname of a new account, then opens the game list.
/// </summary>
public class UIControllerConnectPseudo : UIController
{
	public UIViewConnectPseudo getView()
	{
		return base.getView() as UIViewConnectPseudo;
	}

	public void sendPseudo(string nickname)
	{
		if (nickname == string.Empty)
		{
			Singleton<CanvasManager>.Instance.canvasServerInfo.showError(new ErrorNicknameEmpty(ErrorNicknameEmpty.EMPTY), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
			// The view disables its button after this call returns, so it comes back next frame.
			Invoke("refreshView", 0f);
			return;
		}

		TaskAccountUpdate task = Singleton<UserManager>.Instance.update(new Dictionary<string, string> { { "nickname", nickname } });
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task sender) => {
			Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIGAMELIST, UIManager.DIRECTION.RIGHT);
		};
		task.onTaskFailed += (Task sender, Error error) => {
			refreshView();
		};
	}

	void refreshView()
	{
		getView().refresh();
	}
}
