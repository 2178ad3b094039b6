using System;
using UnityEngine;

/// <summary>
/// Navigation hub: which view is shown (currentContent), where back leads (previousContent), which
/// popup is open, and the UI-wide events. Views slide through their show/hide coroutines, which call
/// back refreshUI, beginUI, endUI and resetUI.
/// </summary>
public class UIManager : Singleton<UIManager>
{
	public enum UIMENU
	{
		UIGENERIC,
		UICONNECTSCREEN,
		UICONNECTLOGIN,
		UICONNECTSIGNUP,
		UICONNECTPSEUDO,
		UIGAMELIST,
		UIGAMEMOD,
		UIGAMEMODMP,
		UIGAMEMODMPSEARCH,
		UIGAMEMODPRACTICE,
		UIGAMEMODTOURNAMENT,
		UIVERSUS,
		UICATEGORIES,
		UIQUESTIONS,
		UIROWSCORE,
		UIROWTOURNAMENT,
		UISETTINGS,
		UISTATISTICS,
		UITROPHIES,
		UIFRIENDSLIST,
		UIRANKING,
		UIREDEEM,
		UICUSTOMIZE,
		UISHOP,
		UIGIFTMACHINE
	}

	public enum UIPOPUP
	{
		NONE,
		UIGENERIC,
		UICREDITS,
		UIENDGAME,
		UIENDGAMETOURNAMENT,
		UIENDGAMEWATCHAD,
		UIENDROW,
		UIENDROWTOURNAMENT,
		UIFRIENDREQUEST,
		UIGIVEUP,
		UIPREMIUM,
		UIQUITGAME,
		UIREDEEMQUESTION,
		UIROWHISTORY,
		UISETTINGSACCOUNT,
		UISETTINGSSETTINGS,
		UISIGNOUT,
		UITOURNAMENTPAY,
		UITROPHYVIEW,
		UIADSVIDEOREWARD,
		UICHEESECOMPLETE
	}

	public enum DIRECTION
	{
		NONE,
		LEFT,
		RIGHT
	}

	public event Action onRefreshRequested;
	public event Action onPopupHide;
	public event Action onPopupDisplay;
	public event Action onLanguageUpdated;
	public event Action onAppIsReady;
	public event Action onShowMenu;
	public event Action onHideMenu;
	public event Action onMainMenuNavLeft;
	public event Action onMainMenuNavRight;
	public event Action onQuestDisplay;
	public event Action onQuestHide;

	/// UIGENERIC (no view has it) means nothing is shown yet.
	public UIMENU currentContent { get; private set; }
	/// Set by goTo to the screen left; controllers overwrite it in begin to choose the back target.
	public UIMENU previousContent { get; set; }

	private UIPOPUP currentPopup = UIPOPUP.NONE;

	#region NAVIGATION
	/// <summary>
	/// Slides the current view out and the requested one in. The coroutines run on this manager,
	/// since the incoming view is still inactive. Asking for the current view shows it again.
	/// </summary>
	public void goTo(UIMENU to, DIRECTION dir = DIRECTION.NONE)
	{
		UIView from = getView(currentContent);
		if (to != currentContent)
		{
			if (from != null)
			{
				StartCoroutine(from.hide(dir));
			}
			previousContent = currentContent;
			currentContent = to;
		}
		StartCoroutine(getView(to).show(dir));
	}

	/// <summary>
	/// Closes any popup and shows the game list, the nickname step for a user without one, or the
	/// connect screen when nobody is logged in. The game list asks the server for the games again
	/// when it opens.
	/// </summary>
	public void goToHome()
	{
		Singleton<QuizEngineManager>.Instance.needDispatchRefresh = true;
		popupClose();
		User user = Singleton<UserManager>.Instance.currentUser;
		goTo(user == null ? UIMENU.UICONNECTSCREEN : user.getNickname() == string.Empty ? UIMENU.UICONNECTPSEUDO : UIMENU.UIGAMELIST);
	}

	/// A menu is focused when it is the current one and no popup covers it.
	public bool isMenuFocused(UIMENU id)
	{
		return id == currentContent && !isPopupDisplayed(UIPOPUP.NONE);
	}
	#endregion

	#region VIEW LIFECYCLE
	/// <summary>
	/// Before the view appears: the header (back button), its header and sub-header templates, then
	/// the controller and the view (which may adjust the templates).
	/// </summary>
	public void refreshUI(UIView view)
	{
		CanvasMainscreen canvas = Singleton<CanvasMainscreen>.Instance;
		canvas.scrollEnabled = true;
		canvas.header.refresh(view.id);
		canvas.header.getTemplate(view.id).refresh(view.id, previousContent);
		canvas.subHeader.refresh();
		canvas.subHeader.getTemplate(view.id).refresh(view.id, previousContent);
		UIController controller = getController(view.id);
		if (controller != null)
		{
			controller.refresh();
		}
		view.translate();
		view.refresh();
	}

	/// When the view has slid in.
	public void beginUI(UIView view)
	{
		UIController controller = getController(view.id);
		if (controller != null)
		{
			controller.begin();
		}
		view.StartCoroutine(view.begin());
		StartCoroutine(getHeader(view.id).begin());
		StartCoroutine(getSubHeader(view.id).begin());
		offerCamembert();
	}

	/// When the view starts to leave.
	public void endUI(UIView view)
	{
		UIController controller = getController(view.id);
		if (controller != null)
		{
			controller.end();
		}
		StartCoroutine(view.end());
	}

	/// <summary>
	/// When the view has left: its templates are turned off unless the current view uses them too.
	/// </summary>
	public void resetUI(UIView view)
	{
		view.reset();
		UIController controller = getController(view.id);
		if (controller != null)
		{
			controller.reset();
		}
		UITemplate header = getHeader(view.id);
		if (header != getHeader(currentContent))
		{
			header.reset(view.id);
		}
		UITemplate subHeader = getSubHeader(view.id);
		if (subHeader != getSubHeader(currentContent))
		{
			subHeader.reset(view.id);
		}
	}

	/// Turns every view, template and popup on, so their Start runs once.
	public void preload()
	{
		CanvasMainscreen canvas = Singleton<CanvasMainscreen>.Instance;
		canvas.content.preload();
		canvas.header.preload();
		canvas.subHeader.preload();
		Singleton<CanvasPopup>.Instance.popups.preload();
	}

	/// Turns every view, template and popup off; nothing is current any more.
	public void hideAll()
	{
		CanvasMainscreen canvas = Singleton<CanvasMainscreen>.Instance;
		canvas.content.hideAll();
		canvas.header.hideAll();
		canvas.subHeader.hideAll();
		Singleton<CanvasPopup>.Instance.popups.hideAll();
		currentContent = UIMENU.UIGENERIC;
		previousContent = UIMENU.UIGENERIC;
		currentPopup = UIPOPUP.NONE;
	}
	#endregion

	#region GETTERS
	public UIView getView(UIMENU id)
	{
		return Singleton<CanvasMainscreen>.Instance.content.getView(id);
	}

	public UIController getController(UIMENU id)
	{
		return Singleton<CanvasMainscreen>.Instance.content.getController(id);
	}

	public UITemplate getHeader(UIMENU id)
	{
		return Singleton<CanvasMainscreen>.Instance.header.getTemplate(id);
	}

	public UITemplate getSubHeader(UIMENU id)
	{
		return Singleton<CanvasMainscreen>.Instance.subHeader.getTemplate(id);
	}

	public UIPopup getPopup(UIPOPUP id)
	{
		return Singleton<CanvasPopup>.Instance.popups.getPopup(id);
	}
	#endregion

	#region POPUPS
	/// <summary>
	/// The popup counts as displayed from here until popupCloseDone; the anti-bounce layer blocks
	/// the screen behind it meanwhile.
	/// </summary>
	public void popupShow(UIPOPUP id)
	{
		currentPopup = id;
		Singleton<CanvasMainscreen>.Instance.antiBounce.SetActive(true);
		StartCoroutine(getPopup(id).show());
	}

	public void popupShowDone()
	{
		if (onPopupDisplay != null)
		{
			onPopupDisplay();
		}
	}

	/// Does nothing when no popup is open.
	public void popupClose()
	{
		if (currentPopup != UIPOPUP.NONE)
		{
			StartCoroutine(getPopup(currentPopup).hide());
		}
	}

	/// <summary>
	/// The popup is gone: onPopupHide fires with the state already cleared, and the current view
	/// runs begin again since it has the focus back.
	/// </summary>
	public void popupCloseDone()
	{
		currentPopup = UIPOPUP.NONE;
		if (onPopupHide != null)
		{
			onPopupHide();
		}
		UIView view = getView(currentContent);
		if (view != null && view.gameObject.activeInHierarchy)
		{
			view.StartCoroutine(view.begin());
		}
		offerCamembert();
	}

	/// On the game list with no popup open, a full camembert is offered for its reward.
	void offerCamembert()
	{
		User user = Singleton<UserManager>.Instance.currentUser;
		if (currentContent == UIMENU.UIGAMELIST && currentPopup == UIPOPUP.NONE && user != null && user.currency.getCamembert() >= UserCurrencyManager.CAMEMBERT_FULL)
		{
			popupShow(UIPOPUP.UICHEESECOMPLETE);
		}
	}

	/// NONE asks whether any popup is open; another id whether that popup is the open one.
	public bool isPopupDisplayed(UIPOPUP id)
	{
		return id == UIPOPUP.NONE ? currentPopup != UIPOPUP.NONE : currentPopup == id;
	}
	#endregion

	#region DISPATCH
	/// The request stays owed until a shown screen sends it, so a screen still opening sends it in begin.
	public void dispatchRequestRefresh()
	{
		Singleton<QuizEngineManager>.Instance.needDispatchRefresh = true;
		if (onRefreshRequested != null) onRefreshRequested();
	}

	public void dispatchLanguageUpdated()
	{
		if (onLanguageUpdated != null) onLanguageUpdated();
	}

	public void dispatchAppIsReady()
	{
		if (onAppIsReady != null) onAppIsReady();
	}

	public void dispatchShowMenu()
	{
		if (onShowMenu != null) onShowMenu();
	}

	public void dispatchHideMenu()
	{
		if (onHideMenu != null) onHideMenu();
	}

	public void dispatchMenuNavLeft()
	{
		if (onMainMenuNavLeft != null) onMainMenuNavLeft();
	}

	public void dispatchMenuNavRight()
	{
		if (onMainMenuNavRight != null) onMainMenuNavRight();
	}

	public void dispatchDisplayQuest()
	{
		if (onQuestDisplay != null) onQuestDisplay();
	}

	public void dispatchHideQuest()
	{
		if (onQuestHide != null) onQuestHide();
	}
	#endregion
}
