/*
 * Runs the pending-games screen. Start subscribes to menu, auth and reward-video events, and
 * OnDestroy removes the same handlers. begin and a watched reward video both call
 * refreshContainers, which lays out the list and voucher bar. The controller places slot rows
 * through refreshSlot, and translate rebuilds the title and refreshes every controller slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;
using HeyzapAds;

public class UIViewGameList : UIView
{
	public Text txtTitle;
	public UIButtonText btnNewGame;
	public GameObject containerBtnWatchVideo;
	public Text txtBtnWatchVideoValue;
	public GameObject containerGameList;
	public Image VoucherProgress;
	public GameObject WebsiteButton;
	
	/// <summary>
	/// Voucher progress is divided by this, so a progress of 25 fills the bar.
	/// </summary>
	private float highestRewardLevel = 25;
	
	/// <summary>
	/// NonSerialized stops Unity from saving this field, so every run starts with true.
	/// </summary>
	[NonSerialized]
	public bool needDisplayWelcome = true;
	
	public UIViewGameList()
	: base()
	{
	}
	
	public UIControllerGameList getController()
	{
		return base.getController() as UIControllerGameList;
	}
	
	public override void Start()
	{
		UIManager.Instance.onShowMenu += onShowMenu;
		UIManager.Instance.onHideMenu += onHideMenu;
		AuthManager.Instance.onAuthLogout += onAuthLogout;
		AuthManager.Instance.onAuthLogin += onAuthLogin;
		UserAdsManager.Instance.onRewardVideoWatched += onRewardVideoWatched;
	}
	
	public override void OnDestroy()
	{
		try
		{
			// If any manager instance is null, the exception stops the remaining removals at that
			// point and is ignored.
			UIManager.Instance.onShowMenu -= onShowMenu;
			UIManager.Instance.onHideMenu -= onHideMenu;
			AuthManager.Instance.onAuthLogout -= onAuthLogout;
			AuthManager.Instance.onAuthLogin -= onAuthLogin;
			UserAdsManager.Instance.onRewardVideoWatched -= onRewardVideoWatched;
		}
		catch (NullReferenceException)
		{

		}
	}
	
	private void Update()
	{
		// The quit popup opens only when isPopupDisplayed(NONE) returns false.
		if (Input.GetKeyDown(KeyCode.Escape) && !UIManager.Instance.isPopupDisplayed(UIManager.UIPOPUP.NONE))
		{
			UIManager.Instance.popupShow(UIManager.UIPOPUP.UIQUITGAME);
		}
		
		if (Input.GetKeyDown(KeyCode.A))
		{
			AchievementManager.Instance.unlock(new UserAchievement());
		} 
	}
	
	private void onShowMenu() {}
	
	private void onHideMenu() {}
	
	private void onAuthLogout()
	{
		// Re-arms the welcome so that the next begin after a login handles it again.
		needDisplayWelcome = true;
		getController().clearGames();
	}
	
	private void onAuthLogin()
	{
		containerGameList.SetActive(true);
	}
	
	private void onRewardVideoWatched()
	{
		refreshContainers();
	}
	
	public override IEnumerator begin()
	{
		refreshContainers();
		yield return new WaitForSeconds(0.1f);
		
		if (needDisplayWelcome)
		{
			string msg = ZenveVik.Utils.StringUtils.Format(TextManager.GetText("header_generic_bubble_welcome"), UserManager.Instance.currentUser.getNickname());
			needDisplayWelcome = false;	
		}
	}
	
	public void refreshContainers()
	{
		// Default layout first, so that repeated calls never pile up offsets: the list sits at
		// -520 and the website button at -393.
		containerBtnWatchVideo.SetActive(false);
		containerGameList.GetComponent<RectTransform>().anchoredPosition = new Vector2(containerGameList.GetComponent<RectTransform>().anchoredPosition.x, -520f);
		
		WebsiteButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,-393);
		WebsiteButton.transform.localScale = Vector3.one;
		
		if (HeyzapManager.Instance.canShowRewardedVideo())
		{
			containerBtnWatchVideo.SetActive(true);
			txtBtnWatchVideoValue.text = SettingsManager.Instance.appSettings.getAdsVideoRewardGold().ToString();

			// When a rewarded video is available, the list and the website button both move 128
			// lower (to -648 and -521) to make room for the video button.
			containerGameList.GetComponent<RectTransform>().anchoredPosition = new Vector2(containerGameList.GetComponent<RectTransform>().anchoredPosition.x, -648f);
			WebsiteButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,-521);
		}
		
		// For example, a progress of 10 gives 10/25 = 0.4; Unity clamps fillAmount to the range 0
		// to 1.
		float progress = UserManager.Instance.currentUser.voucher.getProgress()/highestRewardLevel;
		
		VoucherProgress.fillAmount = progress;
	}
	
	public override IEnumerator end()
	{
		// Yields once and finishes on the next frame.
		yield return 0;
	}
	
	public void clearGames()
	{
		GameObjectUtils.DestroyChildren(containerGameList.transform);
	}
	
	public void refreshSlot(UIGameListSlot slot, int index)
	{
		if (slot == null) return;
		GameObject o = slot.gameObject;
		o.transform.SetParent(containerGameList.transform);
		// Rows are stacked 128 apart; index 3 lands at y -384.
		o.transform.localPosition = new Vector3(0, index*-128, 0);
		o.transform.localScale = Vector3.one;
		slot.refresh();
	}
	
	public override void translate()
	{
		// Fills the format with the current game count and the profile's maximum slots, then
		// upper-cases it and wraps it in dashes.
		txtTitle.text = "- " + ZenveVik.Utils.StringUtils.Format(TextManager.GetText("game_list_pending_games"), UserManager.Instance.currentGames.Count, UserManager.Instance.currentUser.profile.getMaxSlot()).ToUpper() + " -";
		btnNewGame.label.text = TextManager.GetText("game_list_new_game").ToUpper();
		
		foreach(UIGameListSlot slot in getController().slots)
		{
			slot.refresh();
		}
	}
	
	/** LISTENERS */
	public void OnClickBtnNewGame()
	{
		UIManager.Instance.goTo(UIManager.UIMENU.UIGAMEMOD, UIManager.DIRECTION.RIGHT);
	}
	
	public void OnClickBtnWatchVideo()
	{
		HeyzapManager.Instance.watchVideo();
	}
	
	public void OnClickBtnRefresh()
	{
		UIManager.Instance.dispatchRequestRefresh();
	}
	
	public void OnClickBtnWebsite()
	{	
		Application.OpenURL("http://store.steampowered.com/app/373930/");
	}
}
