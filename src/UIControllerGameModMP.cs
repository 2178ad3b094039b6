/*
 * Starts multiplayer games from the mode screen, with the game list set as the previous menu on
 * begin. The three start methods send the same request: newGame with an empty id, with server
 * errors shown through an Ok popup. On success, the new game from the request is passed to
 * GameManager.versus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameModMP : UIController {
	public UIViewGameModMP getView(){
		return base.getView () as UIViewGameModMP;
	}
	// Use this for initialization
	public override void begin(){	
		Singleton<UIManager>.Instance.previousContent = UIManager.UIMENU.UIGAMELIST;
	}

	public void startNewRandomGame(){
		// string.Empty names no opponent; defyUserFound passes a found user's id in the same
		// argument.
		TaskGameNewGame task = Singleton<GameManager>.Instance.newGame (string.Empty);
		Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		task.onTaskSucceeded += (Task obj) => {
			Singleton<GameManager>.Instance.versus (task.request.game);
		};
	}

	public void startNewFriendGame(){
		TaskGameNewGame task = Singleton<GameManager>.Instance.newGame (string.Empty);
		Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		task.onTaskSucceeded += (Task obj) => {
			Singleton<GameManager>.Instance.versus (task.request.game);
		};
	}

	public void startNewSearchGame(){
		TaskGameNewGame task = Singleton<GameManager>.Instance.newGame (string.Empty);
		Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		task.onTaskSucceeded += (Task obj) => {
			Singleton<GameManager>.Instance.versus (task.request.game);
		};
	}
}
