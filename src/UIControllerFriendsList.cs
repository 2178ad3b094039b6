using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's friends. In DEFY picking a friend challenges them; in RANKING friends can also be
/// removed. A challenge is a new game against the friend, as from the search screen.
/// </summary>
public class UIControllerFriendsList : UIController
{
	public enum STATE
	{
		DEFY,
		RANKING
	}

	public UIControllerFriendsList.STATE currentState = UIControllerFriendsList.STATE.RANKING;
	private int currentIndex = 0;

	public UIViewFriendsList getView()
	{
		return base.getView() as UIViewFriendsList;
	}

	public override void begin()
	{
		resetFriends();
	}

	/// <summary>
	/// Fetches the list again; the view shows "search in progress" until it arrives.
	/// </summary>
	public void resetFriends()
	{
		currentIndex = 0;
		getView().resetFriends();
		TaskAccountFriendGet task = Singleton<UserFriendManager>.Instance.getFriends();
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task sender) => {
			getView().startDisplayFriends();
		};
	}

	public List<User> getFriends()
	{
		return Singleton<UserFriendManager>.Instance.friends;
	}

	/// <summary>
	/// The selected friend, or null without friends.
	/// </summary>
	public User getFriend()
	{
		if (getFriends().Count == 0)
			return null;
		return getFriends()[currentIndex];
	}

	/// <summary>
	/// Loads no picture, so the slot keeps its default picture.
	/// </summary>
	public IEnumerator getFBPicture(string facebookId, Image picture)
	{
		yield break;
	}

	public void prev()
	{
		if (getFriends().Count > 0)
			currentIndex = (currentIndex + getFriends().Count - 1) % getFriends().Count;
	}

	public void next()
	{
		if (getFriends().Count > 0)
			currentIndex = (currentIndex + 1) % getFriends().Count;
	}

	public void defyUserFound()
	{
		defyUserID(getFriend().getId());
	}

	public void defyUserID(string id)
	{
		TaskGameNewGame task = Singleton<GameManager>.Instance.newGame(id);
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task obj) => {
			Singleton<GameManager>.Instance.versus(task.request.game);
		};
	}

	public void removeFriend()
	{
		askRemove(getFriend());
	}

	public void removeFriendwithID(string id)
	{
		askRemove(getFriends().Find((User user) => user.getId() == id));
	}

	/// <summary>
	/// The friend request popup asks for confirmation, removes and then calls resetFriends.
	/// </summary>
	void askRemove(User friend)
	{
		UIPopupFriendRequest.currentState = UIPopupFriendRequest.STATE.REMOVE;
		UIPopupFriendRequest.friend = friend;
		Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIFRIENDREQUEST);
	}
}
