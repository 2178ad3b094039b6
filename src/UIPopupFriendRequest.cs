/// <summary>
/// Confirms a friend action chosen before opening through the static currentState and friend.
/// accept either adds the friend, starts a challenge and then adds them, or removes them. Each
/// server task is registered with the server info canvas, along with behaviours telling it how to
/// react. The success handlers close the popup and reset the screen the action came from.
/// buttonToDisable, also static, lets the search screen pass in a button that is deactivated and
/// cleared once the action goes through.
/// </summary>
public class UIPopupFriendRequest : UIPopup
{
    public enum STATE
    {
        ADD,
        ADDANDDEFY,
        REMOVE
    }

    /// <summary>
    /// These are static so the opener can set them before the popup exists. They persist between
    /// openings, so each caller has to set them again.
    /// </summary>
    public static STATE currentState;
    public static User friend;

    public UIButtonText btnAccept;
    public UIButtonText btnClose;

    public static UIButton buttonToDisable;
    
    public override void refresh()
    {
        btnAccept.setActive(true);
        btnClose.setActive(true);
    }

    public override System.Collections.IEnumerator begin()
    {
        if (currentState == STATE.ADD)
        {

        }
        if (currentState == STATE.REMOVE)
        {

        }

        yield return 0;
    }

    public void OnClickBtnAccept()
    {
        // Both buttons are disabled before the request is sent, so a second tap cannot send it
        // twice.
        btnAccept.setActive(false);
        btnClose.setActive(false);
        accept();
    }

    public void accept()
    {
        // These are separate ifs, but the enum values are distinct, so exactly one branch runs for
        // any set state.
        if (currentState == STATE.ADD)
        {
            addUserFound();
        }
        if (currentState == STATE.ADDANDDEFY)
        {
            defyUserFoundAndAdd();
        }
        if (currentState == STATE.REMOVE)
        {
            TaskAccountFriendRemove task = Singleton<UserFriendManager>.Instance.remove(friend.getId());
            Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOkClosePopup() });
            task.onTaskSucceeded += (Task obj) =>
            {
                // The friends list is only reset once the server confirms the removal.
                Singleton<UIManager>.Instance.popupClose();

                UIControllerFriendsList friendsController = Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIFRIENDSLIST) as UIControllerFriendsList;
                friendsController.resetFriends();
            };
        }
    }

    public override void OnClickBtnOK()
    {
        base.OnClickBtnOK();
        // Closing with OK in the REMOVE state also resets the friends list.
        if (currentState == STATE.REMOVE)
        {
            UIControllerFriendsList friendsController = Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UIFRIENDSLIST) as UIControllerFriendsList;
            friendsController.resetFriends();
        }
    }

    public void addUserFound()
    {
        TaskAccountFriendAdd task = Singleton<UserFriendManager>.Instance.add(friend.getId());
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOkClosePopup() });
        task.onTaskSucceeded += (Task obj) =>
        {
            Singleton<UIManager>.Instance.popupClose();
            //MultiplayerSearchView
            Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIGAMEMODMPSEARCH).reset();

            if (buttonToDisable != null)
            {
                buttonToDisable.deactive();
                buttonToDisable = null;
            }
        };
    }

    public void defyUserFound()
    {
        TaskGameNewGame task = Singleton<GameManager>.Instance.newGame(friend.getId());
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
        task.onTaskSucceeded += (Task obj) =>
        {
            Singleton<GameManager>.Instance.versus(task.request.game);
        };
    }

    /// <summary>
    /// Unlike addUserFound, this closes the popup and resets the search view right away, without
    /// waiting for either task. The add request is only sent after the new game succeeds, chained
    /// inside its success handler.
    /// </summary>
    public void defyUserFoundAndAdd()
    {
        TaskGameNewGame task = Singleton<GameManager>.Instance.newGame(friend.getId());
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
        task.onTaskSucceeded += (Task obj) =>
        {
            // versus runs before the add request is created.
            Singleton<GameManager>.Instance.versus(task.request.game);

            TaskAccountFriendAdd addTask = Singleton<UserFriendManager>.Instance.add(friend.getId());
            Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(addTask, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOkClosePopup() });
            addTask.onTaskSucceeded += (Task sender) =>
            {
                
            };
        };

        Singleton<UIManager>.Instance.popupClose();
        //MultiplayerSearchView
        Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIGAMEMODMPSEARCH).reset();

        if (buttonToDisable != null)
        {
            buttonToDisable.deactive();
            buttonToDisable = null;
        }
    }
}
