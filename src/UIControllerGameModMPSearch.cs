/*
 * Looks up a player by nickname and offers a defy game against them, with the multiplayer mode
 * screen as the previous menu. search stores the result in userFound and hands it to CheckResult,
 * which shows it only when it is neither a friend nor the current user. defyUserFound then starts
 * a game with that user's id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameModMPSearch : UIController {
	public User userFound;

	public UIViewGameModMPSearch getView(){
		return base.getView () as UIViewGameModMPSearch;
	}
	// Use this for initialization
	public override void begin(){	
		Singleton<UIManager>.Instance.previousContent = UIManager.UIMENU.UIGAMEMODMP;
	}

	public void search(string nickname){
		TaskAccountSearchNickname taskSearch = Singleton<UserManager>.Instance.searchWithNickname (nickname);
		Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskSearch,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		taskSearch.onTaskSucceeded += (Task sender) => {
			userFound = taskSearch.request.user;
			CheckResult();
		};
		// On failure only the search button is restored.
		taskSearch.onTaskFailed += (Task sender, Error error) => {
			getView().setBtnSearchNormal();
		};
	}

	/// <summary>
	/// The button is reset on both paths; a friend or the current user is found but never
	/// displayed.
	/// </summary>
	private void CheckResult(){
		if (Singleton<UserFriendManager>.Instance.IsInFriendList (userFound.getNickname()) ||
		   Singleton<UserManager>.Instance.currentUser.getNickname() == userFound.getNickname()) {
			//ALREADY in friendlist or YOURSELF
			getView().setBtnSearchNormal();
			return;
		}

		getView().displayResult (userFound.getNickname());
		getView().setBtnSearchNormal();
	}

	/// <summary>
	/// Uses userFound as set by the last successful search.
	/// </summary>
	public void defyUserFound(){
		TaskGameNewGame task = Singleton<GameManager>.Instance.newGame (userFound.getId());
		Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		task.onTaskSucceeded += (Task obj) => {
			Singleton<GameManager>.Instance.versus (task.request.game);
		};
	}
}
