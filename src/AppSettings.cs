/*
 * Keeps app-wide tuning numbers, such as gold costs, rewards and rank changes, in the inherited
 * data map and reads each one back by key. The defaults are listed in setDefaultValues. Values can
 * also come from a JSON string passed to the base constructor or from a dictionary handed to
 * create.
 */
using System.Collections.Generic;
using UnityEngine;
using Amazon.Runtime;

public class AppSettings : DataObject {

	public AppSettings() {

	}

	public AppSettings(string json) : base(json) {

	}

	/// <summary>
	/// The initializer runs after the constructor, so jData replaces whatever map the constructor
	/// left in data rather than merging with it.
	/// </summary>
	public static AppSettings create(Dictionary<string,object> jData) {
		return new AppSettings {
			data = jData
		};
	}

	
	protected override void setDefaultValues () {
		data.Add("version","0.0.1");
		data.Add("account_joker_gold_cost", 1);
		data.Add("account_joker_upgrade_limit_gold_cost",300);
		data.Add("account_gift_machine_gold_cost",100);
		data.Add("account_camembert_use_gold",100);
		data.Add("account_camembert_use_ticket",1);
		data.Add("account_ads_video_reward_gold",1);
		data.Add("game_lose_rank",-5);
		data.Add("game_win_rank",10);
		data.Add("game_draw_rank",10);
	}

	public string getVersion() {
		return getString("version");
	}

	public int getJokerGoldCost() {
		return getInt("account_joker_gold_cost");
	}

	public int getJokerUpgradeLimitGoldCost() {
		return getInt("account_joker_upgrade_limit_gold_cost");
	}

	public int getGiftMachineGoldCost() {
		return getInt("account_gift_machine_gold_cost");
	}

	public int getCambertUseGoldReward() {
		return getInt("account_camembert_use_gold");
	}

	public int getCambertUseTicketReward() {
		return getInt("account_camembert_use_ticket");
	}

	public int getAdsVideoRewardGold() {
		return getInt("account_ads_video_reward_gold");
	}

	public int getGameWinRank() {
		return getInt("game_win_rank");
	}

	public int getGameDrawRank() {
		return getInt("game_draw_rank");
	}
	
	public int getGameLoseRank() {
		return getInt("game_lose_rank");
	}

    /// <summary>
    /// Only NORMAL games apply the lose rank and every other game type gives 0, so with the
    /// defaults a lost NORMAL game yields -5.
    /// </summary>
    public int getLoseRankReward(Game game) {
        switch (game.getType()) {
            case GameConfig.GAME_TYPE.NORMAL : return getGameLoseRank();
        }
        return 0;
    }
	
}
