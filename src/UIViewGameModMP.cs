/*
 * Multiplayer mode menu: starts a random game through the controller, or moves to friends, search,
 * or back to the mode menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIViewGameModMP : UIView
{
	public UIViewGameModMP()
	: base()
	{}
	
	public UIControllerGameModMP getController()
	{
		return base.getController() as UIControllerGameModMP;
	}
	
	public override void translate()
	{
	}
	
	/** LISTENERS */
	public void OnClickBtnRandom()
	{
		getController().startNewRandomGame();
	}
	
	public void OnClickBtnFriend()
	{
		(UIManager.Instance.getController(UIManager.UIMENU.UIFRIENDSLIST) as UIControllerFriendsList).currentState = UIControllerFriendsList.STATE.DEFY;
		UIManager.Instance.goTo(UIManager.UIMENU.UIFRIENDSLIST, UIManager.DIRECTION.RIGHT);
	}
	
	public void OnClickBtnSearch()
	{
		UIManager.Instance.goTo(UIManager.UIMENU.UIGAMEMODMPSEARCH, UIManager.DIRECTION.RIGHT);
	}
	
	public void OnClickBtnBack()
	{
		UIManager.Instance.goTo(UIManager.UIMENU.UIGAMEMOD, UIManager.DIRECTION.LEFT);
	}
}
