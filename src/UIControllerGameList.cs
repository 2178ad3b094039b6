/*
 * Builds the game list screen as a column of slots: an optional tournament slot, one slot per
 * current game in sorted order, then free slots up to the profile's maximum. Rebuilds run as a
 * coroutine guarded by refreshing. The update handlers restart that coroutine with
 * StopAllCoroutines, while needRefresh carries a pending rebuild across hidden periods to the next
 * begin. Each rebuild compares the previous game list with the new one to announce sent defies
 * that vanished. checkDefy separately waits for a suitable moment to offer the first incoming
 * defy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameList : UIController {
	public GameObject prefabGame;
	public GameObject prefabTournament;
	public GameObject prefabFreeSlot;
	/// <summary>
	/// Slot components in display order; cleared together with the view by clearGames.
	/// </summary>
	[HideInInspector] public List<UIGameListSlot> slots = new List<UIGameListSlot>();
	/// <summary>
	/// Starts true so the first begin builds the list; set again whenever games change while the
	/// screen can't rebuild.
	/// </summary>
	private bool needRefresh = true;
	/// <summary>
	/// True only while refreshGames runs; another refreshGames waits on it instead of building in
	/// parallel.
	/// </summary>
	private bool refreshing = false;
	/// <summary>
	/// games holds the sorted list shown now; oldGames keeps the list from the rebuild before, to
	/// spot games that vanished.
	/// </summary>
	private List<Game> games = new List<Game>();
	private List<Game> oldGames = new List<Game>();
	public UIViewGameList getView(){
		return base.getView () as UIViewGameList;
	}

	// Use this for initialization
	public override void Start () {
		base.Start ();
		Singleton<UIManager>.Instance.onAppIsReady += this.onAppIsReady;
	}

	public override void OnDestroy(){
		base.OnDestroy();
		// Any NullReferenceException from reaching the UIManager during destruction is caught and
		// ignored, so teardown continues.
		try
		{
			Singleton<UIManager>.Instance.onAppIsReady-= this.onAppIsReady;
		}
		catch (System.NullReferenceException)
		{

		}
	}

	public override void begin(){	
		this.StartCoroutine (checkDefy ());
		// A pending dispatch flag, set by UIControllerQuestions.gameover, wins over a local
		// rebuild. Both branches clear needRefresh, so leaving and returning doesn't rebuild again
		// unless something marks it.
		if (Singleton<QuizEngineManager> .Instance.needDispatchRefresh) {
			this.onRefreshRequested ();
			needRefresh = false;
		}else if (needRefresh) {
			StartCoroutine (refreshGames ());
			needRefresh = false;
		}
		Singleton<BgSound>.Instance.OnMainMenu();
	}

	public override void end(){	
		// Hiding ends the coroutines, so a rebuild still running is stopped here with refreshing
		// reset, and begin runs it again.
		if (refreshing) {
			StopAllCoroutines ();
			refreshing = false;
			needRefresh = true;
		}
	}

	void onAppIsReady(){
		Singleton<AudioManager>.Instance.playAudio ("12_Welcome", 1);
	}

	protected override void onPopupHide(){
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
	}

	protected override void onRefreshRequested(){
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
		// Resets the view containers, requests the games with an Ok popup on error, and reports
		// the dispatch as done to QuizEngineManager.
		this.getView ().refreshContainers();
		TaskGameGet task = Singleton<UserManager>.Instance.getGames ();
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{
			new ServerInfoBehaviourOk()
		});
		task.onTaskSucceeded += (Task obj) => {
		};
		Singleton<QuizEngineManager> .Instance.dispatchRequestDone ();
	}

	protected override void onUpdateCurrentGame(bool updated){
		if (!updated) {
			return;
		}

		// Slots are cleared and a rebuild is marked even while hidden, so begin rebuilds instead
		// of showing stale slots.
		if (updated) {
			needRefresh = true;
			clearGames ();
		}

		if (!this.gameObject.activeInHierarchy) {
			return;
		}

		// refreshing is reset before StopAllCoroutines because a stopped refreshGames never clears
		// it, and the new run would wait on it forever. This also stops a running checkDefy or
		// resizeApp coroutine.
		refreshing = false;
		StopAllCoroutines ();
		StartCoroutine (refreshGames());
	}

	protected override void onUpdateGames(){
		if (!this.gameObject.activeInHierarchy) {
			// While hidden, the rebuild is deferred to the next begin.
			needRefresh = true;
			return;
		}
		refreshing = false;
		StopAllCoroutines ();
		StartCoroutine (refreshGames());
	}

	protected override void onUpdateDefiedGames(){
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
		StartCoroutine (checkDefy ());
	}

	public void clearGames(){
		slots.Clear();
		this.getView ().clearGames ();
	}
		
	/// <summary>
	/// Reads UserManager.currentGames as it is now and adds one slot per 0.1 s. For example, a
	/// tournament, 3 games and a maximum of 5 slots give 1+3+2 = 6 slots over about 0.6 s.
	/// </summary>
	IEnumerator refreshGames(){
		while (refreshing) {
			yield return null;
		}
		refreshing = true;
		this.getView ().translate ();
		clearGames ();
		// The previous list is copied before games is refilled, because IsGameWithIDDeleted
		// searches the new games.
		oldGames.Clear ();
		oldGames.AddRange (games);
		games.Clear ();
		games.AddRange (Singleton<UserManager>.Instance.currentGames);
		games.Sort (delegate(Game a, Game b) {
			return a.CompareTo(b);
		});

		// A popup appears for each defy this user sent as user1 that was in the last list but not
		// in this one, and that was neither given up nor finished. On the first rebuild oldGames
		// is empty, so nothing is reported.
		foreach (Game game in oldGames) {
			if (IsGameWithIDDeleted (game.getId()) && 
				game.getType() == GameConfig.GAME_TYPE.DEFY &&
				game.user1.getId() == Singleton<UserManager>.Instance.currentUser.getId() &&
				!game.hasGiveUp(Singleton<UserManager>.Instance.currentUser.getId()) &&
				!game.isFinihed()) {

				Error popup = new Error ("DEFY");
				popup.setMessage (game.user2.getNickname () + " "+TextManager.GetText ("error_defy_notaccepted"));
				popup.setTitle (TextManager.GetText ("error_request_game_defy_accept_title"));
				ServerInfoBehaviour behaviour = new ServerInfoBehaviourOk (popup.name, true);
				Singleton<CanvasManager> .Instance.canvasServerInfo.showError (popup, new List<ServerInfoBehaviour> { behaviour });
			}
		}
		// Waits one frame before creating slots.
		yield return 0;

		// index is the slot's position passed to the view, counting across all three kinds of
		// slot.
		int index = 0;
		// The tournament slot comes first, bound to TournamentManager's current game.
		if(Singleton<UserManager> .Instance.currentUser.tournaments.inTournament()){
			GameObject go = GameObject.Instantiate (prefabTournament);
			UIGameListSlot slot = go.GetComponent<UIGameListSlot> ();
			(slot as UIGameListSlotTournament).setGame (Singleton<TournamentManager>.Instance.currentGame);
			slots.Add (slot);
			this.getView ().refreshSlot (slot,index);
			index++;
			yield return new WaitForSeconds(0.1f);
		}

		// Games appear in the order set by Game.CompareTo.
		foreach (Game game in games) {
			GameObject go = GameObject.Instantiate (prefabGame);
			UIGameListSlot slot = go.GetComponent<UIGameListSlot> ();
			(slot as UIGameListSlotGame).setGame (game);
			slots.Add (slot);
			this.getView ().refreshSlot (slot,index);
			index++;
			yield return new WaitForSeconds(0.1f);
		}

		// Free slots fill up to getMaxSlot; with as many games as the maximum, or more, the loop
		// runs zero times.
		for (int i = 0; i< Singleton<UserManager>.Instance.currentUser.profile.getMaxSlot () - games.Count; i++) {
			GameObject go = GameObject.Instantiate (prefabFreeSlot);
			UIGameListSlot slot = go.GetComponent<UIGameListSlot> ();
			slots.Add (slot);
			this.getView ().refreshSlot (slot,index);
			index++;
			yield return new WaitForSeconds(0.1f);
		}
		// resizeApp runs as a coroutine of this MonoBehaviour, so it is only started while active.
		if (this.gameObject.activeInHierarchy) {
			this.StartCoroutine (this.getView ().resizeApp ());
		}
		refreshing = false;
	}

	/// <summary>
	/// Offers one incoming defy per run, the first in defiedGames. It waits until the game list is
	/// the current content, isPopupDisplayed(NONE) reports false, and the user has a game count
	/// other than getMaxSlot. It returns after one frame when the list is empty.
	/// </summary>
	IEnumerator checkDefy(){
		yield return 0;
		if (Singleton<UserManager>.Instance.defiedGames.Count == 0) {
			yield break;
		}

		while (Singleton<UIManager>.Instance.currentContent != UIManager.UIMENU.UIGAMELIST ||
		       Singleton<UIManager>.Instance.isPopupDisplayed (UIManager.UIPOPUP.NONE) ||
		       Singleton<UserManager>.Instance.currentGames.Count == Singleton<UserManager>.Instance.currentUser.profile.getMaxSlot ()) {
			yield return null;
		}
		Game defy = Singleton<UserManager>.Instance.defiedGames [0];
		string tiltle = "DEFY";
		Dictionary<string,object> variables = new Dictionary <string,object>();
		// getUser(1) supplies the nickname shown in the popup.
		variables.Add ("nickname", defy.getUser (1).getNickname());
		ErrorDefy popupDefy = new ErrorDefy (tiltle,variables);
		ServerInfoBehaviour behaviour = new ServerInfoBehaviourDefyYesNo ();
		// Button 1 accepts and moves to the row score screen on success; button 2 declines. Both
		// show server errors through an Ok popup.
		behaviour.callbackBtn1 = () => {
			TaskGameDefyAccept taskGameDefyAccept = Singleton<GameManager>.Instance.defyAccept(defy.getId());
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskGameDefyAccept,new List<ServerInfoBehaviour>{
				new ServerInfoBehaviourOk()
			});
			taskGameDefyAccept.onTaskSucceeded += (Task sender) => {
				Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIROWSCORE, UIManager.DIRECTION.RIGHT);
			};
		};
		behaviour.callbackBtn2 = () => {
			TaskGameDefyDecline taskGameDefyDecline = Singleton<GameManager>.Instance.defyDecline(defy.getId());
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskGameDefyDecline,new List<ServerInfoBehaviour>{
				new ServerInfoBehaviourOk()
			});
		};
		Singleton<CanvasManager> .Instance.canvasServerInfo.showError (popupDefy, new List<ServerInfoBehaviour>{ behaviour });
	}

	/// <summary>
	/// Linear search of the new games list; returns true when no game has this id.
	/// </summary>
	bool IsGameWithIDDeleted(string id){
		foreach (Game game in games) {
			if (game.getId () == id) {
				return false;
			}
		}
		return true;
	}
}
