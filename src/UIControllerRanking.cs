/*
 * Loads and shows a leaderboard, global or weekly, chosen by currentState. If the user's rank fits
 * in the view's rows, the top entries fill all rows. Otherwise the list is the top three, a blank
 * separator and three entries from a range request, loaded one after the other. Missing entries
 * are padded with rankings built from an empty dictionary, so the view gets a fixed count. begin
 * and changeState trigger a fresh load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIControllerRanking : UIController {
	public enum STATE{
		GLOBAL,
		WEEKLY
	};
	public UIControllerRanking.STATE currentState = UIControllerRanking.STATE.GLOBAL;
	public List<LeaderboardRanking> rankings = new List<LeaderboardRanking> ();
	public UIViewRanking getView(){
		return base.getView () as UIViewRanking;
	}
	// Use this for initialization
	public override void begin(){	
		refreshData ();
	}

	private void refreshData(){
		// Each load fills a list of its own; a reply that comes after another load began is dropped.
		List<LeaderboardRanking> loading = rankings = new List<LeaderboardRanking> ();
		// With 10 rows, rank 4 loads the top 10, while rank 250 loads 3 + 1 blank + 3 = 7 entries.
		// A rank of 0 also takes the top path.
		if (getRanking () <= getNbRows ()) {
			TaskLeaderboardTop taskTop = Singleton<LeaderboardManager>.Instance.top (getLeaderboard (), getNbRows ());
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskTop,new List<ServerInfoBehaviour>{
				new ServerInfoBehaviourOk()
			});
			taskTop.onTaskSucceeded += (Task sender) => {
				if (loading != rankings) return;
				// getNbRows is read from the view on each pass, and rows the server didn't fill
				// become empty entries.
				for (int i = 0; i < getNbRows (); i++) {
					if (taskTop.request.rankings.Count <= i) {
						rankings.Add (DataObject.create<LeaderboardRanking>(new Dictionary<string, object>()));
					}else{
						rankings.Add (taskTop.request.rankings [i]);
					}
				}
				getView ().startDisplayRanking ();
			};
		}else {
			TaskLeaderboardTop taskTop = Singleton<LeaderboardManager>.Instance.top (getLeaderboard (), 3);
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskTop,new List<ServerInfoBehaviour>{
				new ServerInfoBehaviourOk()
			});
			taskTop.onTaskSucceeded += (Task sender) => {
				if (loading != rankings) return;
				for (int i = 0; i < 3; i++) {
					if (taskTop.request.rankings.Count <= i) {
						rankings.Add (DataObject.create<LeaderboardRanking>(new Dictionary<string, object>()));
					}else{
						rankings.Add (taskTop.request.rankings [i]);
					}
				}
				// Empty entry between the top three and the user's range.
				rankings.Add (DataObject.create<LeaderboardRanking>(new Dictionary<string, object>()));

				//RANGE
				TaskLeaderboardRange taskRange = Singleton<LeaderboardManager>.Instance.range (getLeaderboard (), 1);
				Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (taskRange,new List<ServerInfoBehaviour>{
					new ServerInfoBehaviourOk()
				});
				taskRange.onTaskSucceeded += (Task senderRange) => {
					if (loading != rankings) return;
					for (int i = 0; i < 3; i++) {
						if (taskRange.request.rankings.Count <= i) {
							rankings.Add (DataObject.create<LeaderboardRanking>(new Dictionary<string, object>()));
						}else{
							rankings.Add (taskRange.request.rankings [i]);
						}
					}
					getView ().startDisplayRanking ();
				};
			};
		}
	}

	/// <summary>
	/// Selecting the current state again keeps the loaded list instead of reloading.
	/// </summary>
	public void changeState(UIControllerRanking.STATE state){
		if (this.currentState == state) {
			return;
		}
		this.currentState = state;
		refreshData ();
	}

	/// <summary>
	/// Maps the state to a leaderboard name, global by default.
	/// </summary>
	public string getLeaderboard(){
		switch (currentState) {
		case UIControllerRanking.STATE.GLOBAL:
			return LeaderboardManager.LEADERBOARD_ALL;
		case UIControllerRanking.STATE.WEEKLY:
			return LeaderboardManager.LEADERBOARD_WEEKLY;
		}
		return LeaderboardManager.LEADERBOARD_ALL;
	}

	/// <summary>
	/// Returns the user's index on the current leaderboard from the profile, or 0 for an unknown
	/// state.
	/// </summary>
	public int getRanking(){
		switch (currentState) {
		case UIControllerRanking.STATE.GLOBAL:
			return Singleton<UserManager>.Instance.currentUser.profile.getIndexLeaderboardAll ();
		case UIControllerRanking.STATE.WEEKLY:
			return Singleton<UserManager>.Instance.currentUser.profile.getIndexLeaderboardWeekly ();
		}
		return 0;
	}
	public int getRankingCount(){
		switch (currentState) {
		case UIControllerRanking.STATE.GLOBAL:
			return Singleton<UserManager>.Instance.currentUser.profile.getIndexLeaderboardAllCount ();
		case UIControllerRanking.STATE.WEEKLY:
			return Singleton<UserManager>.Instance.currentUser.profile.getIndexLeaderboardWeeklyCount ();
		}
		return 0;
	}

	/// <summary>
	/// The row count comes from the view's slotsRank, so the view must be set up before loading.
	/// </summary>
	public int getNbRows(){
		return this.getView ().slotsRank.Count;
	}
}
