/*
 * Finds an opponent by name. A search hides the previous result, locks the button with a searching
 * label and passes the input text to the controller. displayResult slides the found label and
 * button into view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UIViewGameModMPSearch : UIView
{
	public Text lblSearch;
	public InputField searchInput;
	public UIButtonText btnSearch;

	public Text lblFound;
	public Text lblNickname;
	public UIButtonText btnFound;

	public UIViewGameModMPSearch()
	: base()
	{}

	public UIControllerGameModMPSearch getController()
	{
		return base.getController() as UIControllerGameModMPSearch;
	}
	
	/// <summary>
	/// Reopening the screen clears the input and any result and restores the search button.
	/// </summary>
	public override void refresh()
	{
		setBtnSearchNormal();
		searchInput.text = string.Empty;
		resetResult();
	}

	private void resetResult()
	{
		lblFound.gameObject.SetActive(false);
		btnFound.gameObject.SetActive(false);
	}
	
	private void Update()
	{
		// Return runs the same search as the button, while the button takes input.
		if (Input.GetKeyDown(KeyCode.Return) && btnSearch.button.interactable)
		{
			OnClickBtnSearch();
		}
	}
	
	public void setBtnSearchFinding()
	{
		btnSearch.setActive(false);
		btnSearch.label.text = TextManager.GetText("game_mod_mp_search_searching").ToUpper();
	}
	
	public void setBtnSearchNormal()
	{
		btnSearch.setActive(true);
		btnSearch.label.text = TextManager.GetText("game_mod_mp_search_search").ToUpper();
	}

	public void displayResult(string nickname)
	{
		lblNickname.text = nickname;
		lblFound.gameObject.SetActive(true);
		RectTransform rtrLbl = lblFound.GetComponent<RectTransform>();
		rtrLbl.anchoredPosition = new Vector2(0, -880f);
		// Rises 500 units, from -880 to -380, in 0.2 s. The button below follows the same path 96
		// lower, starting 0.1 s later.
		DOTween.To(()=> rtrLbl.anchoredPosition, x=> rtrLbl.anchoredPosition = x, new Vector2(0, -380), 0.2f).SetEase(Ease.OutSine);

		btnFound.gameObject.SetActive(true);
		RectTransform rtrBtn = btnFound.GetComponent<RectTransform>();
		rtrBtn.anchoredPosition = new Vector2(-0, -976f);
		DOTween.To(()=> rtrBtn.anchoredPosition, x=> rtrBtn.anchoredPosition = x, new Vector2(0, -476), 0.2f).SetEase(Ease.OutSine).SetDelay(0.1f);
	}

	/** LISTENERS */
	public void OnClickBtnSearch()
	{
		// The old result is hidden before a new search, so it never shows beside the searching
		// label.
		resetResult();
		setBtnSearchFinding();
		getController().search(searchInput.text);
	}

	public void OnClickBtnFound()
	{
		getController().defyUserFound();
	}
	
	public void OnClickBtnAddFriend()
	{
		// Both static fields must be set before popupShow so that the popup can read them.
		UIPopupFriendRequest.currentState = UIPopupFriendRequest.STATE.ADDANDDEFY;
		UIPopupFriendRequest.friend = getController().userFound;
		UIManager.Instance.popupShow(UIManager.UIPOPUP.UIFRIENDREQUEST);
		// Shows the result again with the found user's nickname.
		displayResult(getController().userFound.getNickname());

	}
}
