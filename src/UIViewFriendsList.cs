/*
 * Lists the controller's friends as instantiated slots under a scroll container. resetFriends
 * shows a searching message. startDisplayFriends then clears the old slots, builds one slot per
 * friend with a name, rank text, remove and challenge buttons and a picture coroutine, and sizes
 * the container. The controller's state, DEFY or RANKING, decides which sub-header parts hide and
 * whether a row can be removed. Swipes and the prev and next buttons step the controller's current
 * friend after a short wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using ZenveVik.Utils;

public class UIViewFriendsList : UIView
{
    #region Public Values
    public Text txtNoFriends;

    public GameObject FriendPrefab;
    public RectTransform FriendContainer;

    public UIButton InviteButton;

    /// <summary>
    /// Set to the controller's list at the end of each display pass.
    /// </summary>
    private List<User> currentFriendList = new List<User>();
    #endregion

    #region Private Values
    private Vector2 swipeBeginCoords = Vector2.zero;
    #endregion
    public UIControllerFriendsList getController()
    {
        return base.getController() as UIControllerFriendsList;
    }

    public override void refresh()
    {
        // This override does not call base.refresh. DEFY hides both sides of the sub-header,
        // RANKING hides this menu's sub-header template, and other states change nothing.
        switch (getController().currentState)
        {
            case UIControllerFriendsList.STATE.DEFY:
                 Singleton<CanvasMainscreen>.Instance.subHeader.hideLeft();
                 Singleton<CanvasMainscreen>.Instance.subHeader.hideRight();
                 return;
            case UIControllerFriendsList.STATE.RANKING:
                 UITemplate template = Singleton<CanvasMainscreen>.Instance.subHeader.getTemplate(UIManager.UIMENU.UIFRIENDSLIST);
                 template.gameObject.SetActive(false);
                 return;
        }
    }
    public void resetFriends()
    {
        // Hides the invite button and turns the empty-list label into the localized searching
        // message.
        InviteButton.gameObject.SetActive(false);
        txtNoFriends.gameObject.SetActive(true);
        txtNoFriends.text = TextManager.GetText("info_search_in_progress");
    }

    public void startDisplayFriends()
    {
        // With no current friend, the label switches to the no-friends text and every slot is
        // destroyed; the invite button and the label's visibility are left as they were.
        if (getController().getFriend() == null)
        {
            txtNoFriends.text = TextManager.GetText("menu_friends_no_friends");
            foreach (Transform child in FriendContainer)
                Destroy(child.gameObject);
            return;
        }

        // A user with a Facebook id gets the invite button, and the list's parent moves to y -218
        // to sit below it; otherwise the parent sits at -90.
        if (Singleton<UserManager>.Instance.currentUser.getFacebookId() != string.Empty)
        {
            InviteButton.gameObject.SetActive(true);
            FriendContainer.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(FriendContainer.parent.GetComponent<RectTransform>().anchoredPosition.x, -218);
        }
        else
        {
            InviteButton.gameObject.SetActive(false);
            FriendContainer.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(FriendContainer.parent.GetComponent<RectTransform>().anchoredPosition.x, -90);
        }
        
        txtNoFriends.gameObject.SetActive(false);

        int numberOfChildren = FriendContainer.transform.childCount;
        // Destroy is deferred to the end of the frame, so childCount and GetChild stay valid in
        // this loop; the old children stay ahead of the new slots until then.
        for (int i = 0; i < numberOfChildren; i++)
            Destroy(FriendContainer.transform.GetChild(i).gameObject);

        int iterator = 0;
        foreach (User user in getController().getFriends())
        {
            string name = user.getNickname();

            // For Facebook-linked friends, a non-empty name from the auth friend data replaces the
            // nickname.
            if (user.getFacebookId() != string.Empty)
            {
                AuthFriendData authFriendDataFound = Singleton<AuthManager>.Instance.engine.friendEngine.getFriend(user.getFacebookId());

                if (authFriendDataFound.getName() != string.Empty)
                    name = authFriendDataFound.getName();
            }

            GameObject slot = Instantiate(FriendPrefab, FriendContainer);
            // Slots stack downward by their height plus a 5-unit gap, so with 100-high slots the
            // third one (iterator 2) sits at y -210.
            slot.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (slot.GetComponent<RectTransform>().rect.height + 5) * iterator * -1);
            // The slot's UIFRIEND component gets this user's id and this view's controller.
            slot.transform.GetComponent<UIFRIEND>().UserID = user.getId();
            slot.transform.GetComponent<UIFRIEND>().Controller = getController();

            slot.transform.FindChild("Name").GetComponent<Text>().text = name;
            slot.transform.FindChild("ScoreText").GetComponent<Text>().text = StringUtils.Format(TextManager.GetText("header_generic_score_pts"), user.profile.getRank().ToString());

            switch (getController().currentState)
            {
                case UIControllerFriendsList.STATE.DEFY:
                    slot.transform.Find("BtnRemove").gameObject.SetActive(false);
                    break;
                case UIControllerFriendsList.STATE.RANKING:
                    // In RANKING only friends without a Facebook id get a remove button; DEFY
                    // hides it for everyone.
                    if(string.IsNullOrEmpty(user.getFacebookId()))
                        slot.transform.Find("BtnRemove").gameObject.SetActive(true);
                    else
                        slot.transform.Find("BtnRemove").gameObject.SetActive(false);
                    break;
            }

            // The picture loads in a coroutine owned by this view, so it stops if this object is
            // destroyed or deactivated.
            StartCoroutine(getController().getFBPicture(user.getFacebookId(), slot.transform.FindChild("Picture").GetComponent<Image>()));
            iterator++;
       }

        UpdateDefyButtons();
        // The height is 128 per friend plus one extra row, so 5 friends give 768.
        FriendContainer.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ((128) * (getController().getFriends().Count + 1)));
        currentFriendList = getController().getFriends();

        // StartCoroutine fails on an inactive object, so the resize runs only while the view is
        // shown.
        if (gameObject.activeInHierarchy)
            StartCoroutine(resizeApp());
    }

    private void UpdateDefyButtons()
    {
        int numberOfFriends = getController().getFriends().Count;
        // The old slots are still children until the end of the frame, so the new ones are counted
        // from the end: 3 old and 4 new children give firstSlot 3.
        int firstSlot = FriendContainer.transform.childCount - numberOfFriends;

        for (int i = 0; i < numberOfFriends; i++)
        {
            // The new slots are the last children, in friend order. Challenge is hidden when a
            // match with that friend already exists.
            if (Singleton<UserManager>.Instance.currentUser.hasMatchWithUserID(getController().getFriends()[i].getId()))
                FriendContainer.transform.GetChild(firstSlot + i).FindChild("BtnChallenge").gameObject.SetActive(false);
            else
                FriendContainer.transform.GetChild(firstSlot + i).FindChild("BtnChallenge").gameObject.SetActive(true);
        }
    }

    private void refreshFriend()
    {
        // Resolves the current friend's display name the same way a slot does, and returns at once
        // when there is no current friend.
        User friend = getController().getFriend();

        if (friend == null)
            return;

        string name = friend.getNickname();

        if (friend.getFacebookId() != string.Empty)
        {
            AuthFriendData authFriendDataFound = Singleton<AuthManager>.Instance.engine.friendEngine.getFriend(friend.getFacebookId());

            if (authFriendDataFound.getName() != string.Empty)
                name = authFriendDataFound.getName();
        }

        switch (getController().currentState)
        {
            case UIControllerFriendsList.STATE.DEFY:
                break;
            case UIControllerFriendsList.STATE.RANKING:
                break;
        }
    }
    #region Buttons
    public void OnClickBtnPrevFriend()
    {
        StartCoroutine(slideAvatar(false));
    }

    public void OnClickBtnNextFriend()
    {
        StartCoroutine(slideAvatar(true));
    }

    public void OnClickBtnDefy()
    {
        getController().defyUserFound();
    }

    public void OnClickBtnRemove()
    {
        getController().removeFriend();
    }
    #endregion

    #region animations
    public override IEnumerator begin()
    {
        // There is no enter animation: it waits one frame and ends, and end does the same.
        yield return 0;
    }

    public override IEnumerator end()
    {
        yield return 0;
    }

    /// <summary>
    /// Waits 0.2 s, steps the controller to the next friend when left is true or to the previous
    /// one otherwise, refreshes that friend, then waits 0.2 s more.
    /// </summary>
    IEnumerator slideAvatar(bool left)
    {
        float xDest = 550;

        if (!left)
            xDest *= -1;

        yield return new WaitForSeconds(0.2f);

        if (!left)
            getController().prev();
        else
            getController().next();

        refreshFriend();

        yield return new WaitForSeconds(0.2f);
    }

    public void onPopupHide()
    {
        refreshFriend();
    }
    #endregion

    #region UI Events
    public void OnSwipeBegin(BaseEventData data)
    {
        PointerEventData pointerEventData = data as PointerEventData;
        swipeBeginCoords = pointerEventData.position;
    }

    public void OnSwipeEnd(BaseEventData data)
    {
        PointerEventData pointerEventData = data as PointerEventData;
        Vector2 swipeEndCoords = pointerEventData.position;

        // swipeX is start minus end, so a rightward drag is negative: a press at x 300 released at
        // 500 gives -200, which shows the next friend. Drags of 100 pixels or less do nothing.
        float swipeX = swipeBeginCoords.x - swipeEndCoords.x;

        if (Mathf.Abs(swipeX) > 100f)
        {
            if (swipeX < 0)
                OnClickBtnNextFriend();
            else OnClickBtnPrevFriend();
        }
    }
    #endregion
}
