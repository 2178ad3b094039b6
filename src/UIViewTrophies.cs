/*
 * Refreshes each UIViewTrophiesSocle in trophies with the user's achievement whose id matches
 * AchievementConfig's entry at the same position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIViewTrophies : UIView {
  public GameObject containerTrophies;
  public List<UIViewTrophiesSocle> trophies = new List<UIViewTrophiesSocle>();

  public override void refresh() {
    base.refresh();

    int index = 0;
    foreach (UIViewTrophiesSocle trophySocle in this.trophies) {
      // Once index reaches the user's achievement count, it stops advancing, so every remaining
      // entry is skipped and keeps its earlier display.
      if (Singleton<UserManager>.Instance.currentUser.achievements.achievements.Count <= index) { continue; }
      AchievementObject ao = AchievementConfig.achievements[index];
      UserAchievement ua = Singleton<UserManager>.Instance.currentUser.achievements.getAchievementByClass(ao.id);

      trophySocle.refresh(ua);

      index++;
    }
  }
}
