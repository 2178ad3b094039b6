/*
 * Builds a small UI scene by hand: a main canvas with two recording views and generic header
 * templates, a popup canvas with a quit popup and a generic popup, and a CanvasManager wired to
 * both. A few frames then run. The tests call UIManager and CanvasServerInfo directly and advance
 * the engine with EngineHost.RunUntil. Content and popup ids change at the call, while views and
 * popups only activate or hide over later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// UIManager navigation and popup state, and CanvasServerInfo's choice of behaviour, on a small scene.
[Collection("Engine")]
public class UIFrameworkTests
{
	/// A view that records its lifecycle calls.
	class ProbeView : UIView
	{
		public List<string> calls = new List<string>();
		public override void refresh() { calls.Add("refresh"); }
		/// <summary>
		/// Each coroutine yields once, so begin and end must be stepped by the engine before the
		/// transition finishes.
		/// </summary>
		public override IEnumerator begin() { calls.Add("begin"); yield return 0; }
		public override IEnumerator end() { calls.Add("end"); yield return 0; }
		public override void reset() { calls.Add("reset"); }
	}

	/// Fails with the given error name every time it runs.
	class FailingTask : Task
	{
		public int runs;
		public string errorName;
		/// <summary>
		/// The failure is raised inside execute itself, so listeners see it at once; runs counts
		/// every execution, retries included.
		/// </summary>
		public override void execute() { runs++; taskFailed(new Error(errorName)); }
	}

	UIManager ui;
	CanvasMainscreen main;
	CanvasManager manager;
	ProbeView list, settings;
	UIPopup quit, generic;

	static T add<T>(string name, Component parent) where T : Component
	{
		GameObject go = new GameObject(name);
		// worldPositionStays false keeps the new object's local layout under its parent.
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	static void frames(int n)
	{
		// Each frame advances the engine by a fixed 1/30 second.
		for (int i = 0; i < n; i++)
			EngineHost.Frame(1f / 30f);
	}

	/// The start's scene in small: two views, generic templates, two popups; the opening box has run
	/// its preload/hideAll.
	public UIFrameworkTests()
	{
		EngineHost.Reset();
		ui = new GameObject("UIManager").AddComponent<UIManager>();
		new GameObject("UserManager").AddComponent<UserManager>();
		main = new GameObject("CanvasMainscreen").AddComponent<CanvasMainscreen>();
		main.container.AddComponent<UIAutoResize>();
		main.subHeader = add<UISubHeader>("subHeader", main);
		list = add<ProbeView>("list", main.content);
		list.id = UIManager.UIMENU.UIGAMELIST;
		settings = add<ProbeView>("settings", main.content);
		settings.id = UIManager.UIMENU.UISETTINGS;
		// The header and the sub-header each get a UIGENERIC template.
		add<UITemplate>("header", main.header).id = UIManager.UIMENU.UIGENERIC;
		add<UITemplate>("subHeader", main.subHeader).id = UIManager.UIMENU.UIGENERIC;

		GameObject popupCanvas = new GameObject("CanvasPopup");
		popupCanvas.AddComponent<Canvas>();
		CanvasPopup canvasPopup = popupCanvas.AddComponent<CanvasPopup>();
		// Each popup object gets a CanvasGroup before its UIPopup component.
		quit = add<CanvasGroup>("quit", canvasPopup.popups).gameObject.AddComponent<UIPopup>();
		quit.id = UIManager.UIPOPUP.UIQUITGAME;
		generic = add<CanvasGroup>("generic", canvasPopup.popups).gameObject.AddComponent<UIPopup>();
		generic.id = UIManager.UIPOPUP.UIGENERIC;

		manager = new GameObject("CanvasManager").AddComponent<CanvasManager>();
		manager.canvasPopup = canvasPopup;
		manager.canvasMainscreen = main;
		frames(5);
	}

	[Fact]
	public void GoTo_SetsContentsAndSlidesViews()
	{
		Assert.False(list.gameObject.activeSelf);
		ui.goTo(UIManager.UIMENU.UIGAMELIST);
		// currentContent changes at the call, while the view becomes active only over the
		// following frames.
		Assert.Equal(UIManager.UIMENU.UIGAMELIST, ui.currentContent);
		Assert.True(EngineHost.RunUntil(() => list.calls.Contains("begin"), 2f));
		Assert.True(list.gameObject.activeSelf);
		Assert.False(main.header.isBtnBackDisplayed);

		ui.goTo(UIManager.UIMENU.UISETTINGS, UIManager.DIRECTION.RIGHT);
		Assert.Equal(UIManager.UIMENU.UISETTINGS, ui.currentContent);
		Assert.Equal(UIManager.UIMENU.UIGAMELIST, ui.previousContent);
		// The list is still active right after the second goTo, since it slides out before being
		// hidden.
		Assert.True(list.gameObject.activeSelf);
		Assert.True(EngineHost.RunUntil(() => !list.gameObject.activeSelf && settings.calls.Contains("begin"), 2f));
		// After its first refresh and begin, the outgoing view gets end and then reset.
		Assert.Equal(new List<string> { "refresh", "begin", "end", "reset" }, list.calls);
		// Once the slide finishes, the incoming view rests at the origin.
		Assert.Equal(Vector2.zero, settings.GetComponent<RectTransform>().anchoredPosition);
		// The back button is hidden on the first screen and shown once a previous content exists.
		Assert.True(main.header.isBtnBackDisplayed);
		Assert.True(ui.isMenuFocused(UIManager.UIMENU.UISETTINGS));

		main.header.OnClickBtnBack();
		// Back swaps the current and previous contents at once; the views swap over later frames.
		Assert.Equal(UIManager.UIMENU.UIGAMELIST, ui.currentContent);
		Assert.Equal(UIManager.UIMENU.UISETTINGS, ui.previousContent);
		Assert.True(EngineHost.RunUntil(() => !settings.gameObject.activeSelf && list.gameObject.activeSelf, 2f));
	}

	[Fact]
	public void Popup_IsDisplayedUntilItsCloseIsDone()
	{
		ui.goTo(UIManager.UIMENU.UIGAMELIST);
		EngineHost.RunUntil(() => list.calls.Contains("begin"), 2f);
		bool displayed = false, openAtHide = true;
		int hides = 0;
		ui.onPopupDisplay += () => displayed = true;
		ui.onPopupHide += () => { hides++; openAtHide = ui.isPopupDisplayed(UIManager.UIPOPUP.NONE); };

		ui.popupShow(UIManager.UIPOPUP.UIQUITGAME);
		// isPopupDisplayed(NONE) is true while any popup is open. It stays true after popupClose
		// until the hide finishes.
		Assert.True(ui.isPopupDisplayed(UIManager.UIPOPUP.NONE));
		Assert.True(ui.isPopupDisplayed(UIManager.UIPOPUP.UIQUITGAME));
		Assert.False(ui.isPopupDisplayed(UIManager.UIPOPUP.UIPREMIUM));
		// The menu loses focus while a popup is up.
		Assert.False(ui.isMenuFocused(UIManager.UIMENU.UIGAMELIST));
		Assert.True(EngineHost.RunUntil(() => displayed, 2f));
		Assert.True(quit.gameObject.activeSelf);

		ui.popupClose();
		Assert.True(ui.isPopupDisplayed(UIManager.UIPOPUP.NONE));
		Assert.True(EngineHost.RunUntil(() => hides == 1, 2f));
		// By the time onPopupHide fires, no popup counts as displayed any more.
		Assert.False(openAtHide);
		Assert.False(quit.gameObject.activeSelf);
		Assert.True(ui.isMenuFocused(UIManager.UIMENU.UIGAMELIST));
		// Closing the popup runs the list's begin a second time.
		Assert.Equal(2, list.calls.FindAll(c => c == "begin").Count);

		// An id without its own popup falls back to the generic one.
		ui.popupShow(UIManager.UIPOPUP.UIPREMIUM);
		Assert.True(EngineHost.RunUntil(() => generic.gameObject.activeSelf, 2f));
		// isPopupDisplayed still reports the requested id, not UIGENERIC.
		Assert.True(ui.isPopupDisplayed(UIManager.UIPOPUP.UIPREMIUM));
	}

	[Fact]
	public void ServerInfo_PicksBehaviourByErrorName()
	{
		CanvasServerInfo info = manager.canvasServerInfo;
		Assert.False(info.gameObject.activeSelf);
		ServerInfoBehaviour cancel = new ServerInfoBehaviourCancel("ROUND_TIME_UP");
		ServerInfoBehaviour ok = new ServerInfoBehaviourOk();
		bool okClicked = false;
		ok.callbackBtn1 = () => okClicked = true;
		List<ServerInfoBehaviour> behaviours = new List<ServerInfoBehaviour> { cancel, ok };
		// With a null task nothing triggers the box, so the calls below show errors directly.
		info.setTaskEvent(null, behaviours);

		Error error = new Error("ROUND_TIME_UP");
		// Behaviours are tried in list order: the cancel behaviour takes ROUND_TIME_UP, and the ok
		// behaviour takes any other name.
		info.showError(error, behaviours);
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal(error.message, info.message.text);
		Assert.Equal(cancel.txtBtn1, info.btn1.label.text);
		// A one-button behaviour hides the second button.
		Assert.False(info.btn2.gameObject.activeSelf);

		info.showError(new Error("OTHER"), behaviours);
		Assert.Equal(ok.txtBtn1, info.btn1.label.text);
		Assert.NotEqual(cancel.txtBtn1, ok.txtBtn1);
		// Clicking the first button runs the behaviour's callbackBtn1, then the box hides over
		// later frames.
		info.OnClickBtn1();
		Assert.True(okClicked);
		Assert.True(EngineHost.RunUntil(() => !info.gameObject.activeSelf, 2f));

		ServerInfoBehaviour yesNo = new ServerInfoBehaviourDefyYesNo();
		info.showError(new ErrorDefy("DEFY"), new List<ServerInfoBehaviour> { yesNo });
		Assert.True(info.btn2.gameObject.activeSelf);
		Assert.Equal(yesNo.txtBtn2, info.btn2.label.text);
	}

	[Fact]
	public void ServerInfo_ShowsFailedTaskAndRetries()
	{
		CanvasServerInfo info = manager.canvasServerInfo;
		FailingTask task = new FailingTask { errorName = "MISSING_GAME" };
		ServerInfoBehaviour missing = new ServerInfoBehaviourMissingGame("MISSING_GAME", null);
		ServerInfoBehaviour retry = new ServerInfoBehaviourRetryCancelHome();
		// Linking the task makes each failure show the box straight away, so no frames are needed
		// before the asserts.
		info.setTaskEvent(task, new List<ServerInfoBehaviour> { missing, retry });

		task.execute();
		Assert.Equal(missing.txtBtn1, info.btn1.label.text);
		Assert.False(info.btn2.gameObject.activeSelf);

		// The missing-game behaviour does not match USER_CANT_PLAY, so the retry behaviour takes
		// it and shows two buttons.
		task.errorName = "USER_CANT_PLAY";
		task.execute();
		Assert.Equal(retry.txtBtn1, info.btn1.label.text);
		Assert.Equal(retry.txtBtn2, info.btn2.label.text);
		// Retry executes the task again: two direct runs plus this one give 3, and since it fails
		// again the box stays open.
		info.OnClickBtn1();
		Assert.Equal(3, task.runs);
		Assert.True(info.gameObject.activeSelf);
	}
}
