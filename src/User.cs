/*
 * Models a user on top of the inherited data map, with typed sections for ads, avatar, currencies,
 * jokers, profile, stats, tournaments and more. update merges table data and rebuilds those
 * sections. Device changes go through a short-lived DynamoUser from getDynamoTable, and the local
 * list changes only after the write succeeds. hasMatchWithUserID checks the current games held by
 * UserManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class User : DataObject {

    public List<string> devices = new List<string>();
    public UserAds ads = new UserAds();
    public UserAvatar avatar = new UserAvatar();
    public UserAchievements achievements = new UserAchievements();
    public UserCurrency currency = new UserCurrency();
    public UserInApp inApp = new UserInApp();
    public UserJoker joker = new UserJoker();
    public UserProfile profile = new UserProfile();
    public UserStats stats = new UserStats();
    public UserTournaments tournaments = new UserTournaments();
    public UserVoucher voucher = new UserVoucher();

    public User() {
    
    }

    public void update(DynamoUser obj ) {
		updateData(obj.toData());
		// buildData reads the merged map, so it must run after updateData.
		buildData();
    }

    /// <summary>
    /// Each call replaces every section with a new instance, so references taken earlier keep the
    /// old values. The currency section reads the "currencies" key, and in-app ids are copied from
    /// the "inapp" list.
    /// </summary>
    protected override void buildData() {
		base.buildData();

		devices = getListString("devices");

		ads = create<UserAds>(getDictionary("ads"));
		avatar = create<UserAvatar>(getDictionary("avatar"));
		achievements = create<UserAchievements>(getDictionary("achievements"));
		currency = create<UserCurrency>(getDictionary("currencies"));
		inApp = new UserInApp(getListString("inapp"));
		joker = create<UserJoker>(getDictionary("joker"));
		profile = create<UserProfile>(getDictionary("profile"));
		stats = create<UserStats>(getDictionary("stats"));
        tournaments = create<UserTournaments>(getDictionary("tournaments"));
        voucher = create<UserVoucher>(getDictionary("voucher"));   
    }

	public bool exist() {
		if(getId() == string.Empty)
			return false;
		return true;
	}

	public string getId() {
		return getString("id");
	}

	/// <summary>
	/// Builds a table handle that carries just the id and a copy of this user's device list.
	/// </summary>
	public DynamoUser getDynamoTable() {
		DynamoUser user = new DynamoUser();
		// The copied list lets the handle add and roll back on its own, leaving this user's list
		// unchanged until the callback sees "none".
		user.primaryAttribute.setValue(getId());
		user.devices = new List<string>(devices);
		return user;
	}
	/// <summary>
	/// The local list only changes when the table reports "none", and holds each id once. The callback
	/// still receives every outcome, including errors.
	/// </summary>
	public void addDevice(string endPointArn,Action<ErrorDynamo> callback) {
		Debug.Log("Trying to add device : " + endPointArn);
		getDynamoTable().addDevice(endPointArn,(ErrorDynamo err)=>{
			switch(err.name) {
			case "none" : 
				Debug.Log("Add device : " + endPointArn);
				if(!devices.Contains(endPointArn))
					devices.Add(endPointArn);
				break;
			}
			if(callback!=null) callback(err);
		});
	}

	public void removeDevice(string endPointArn,Action<ErrorDynamo> callback) {
		Debug.Log("Trying to remove device : " + endPointArn);
		getDynamoTable().removeDevice(endPointArn,(ErrorDynamo err)=>{
			switch(err.name) {
			case "none" : 
				Debug.Log("Remove device : " + endPointArn);
				// Runs only on "none"; any other outcome leaves the local list as it was.
				devices.Remove(endPointArn);
				break;
			}
			if(callback!=null) callback(err);
		});
	}

	public string getNickname() {
		return getString("nickname");
	}

	public string getEmail() {
		return getString("email");
	}

	public string getFacebookId() {
		return getString("facebook_id");
	}

    /// <summary>
    /// True if any current game has this id as either player; with no current games it returns
    /// false.
    /// </summary>
    public bool hasMatchWithUserID(string id) {
        foreach (Game game in UserManager.Instance.currentGames) {
            if (game.user1.getId() == id || game.user2.getId() == id) {
                return true;
            }
        }

        return false;
    }
}
