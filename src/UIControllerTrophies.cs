/*
 * Builds the trophy cabinet when UIManager raises onAppIsReady. setupTrophies clears the view's
 * trophy sockets and its container, then lays every achievement out as one socket in shelf cases,
 * filling each case to a fixed segment size and registering each socket with the view.
 * getTrophyByName maps an achievement to its unlocked sprite by sprite name, falling back to
 * blackTrophy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UIControllerTrophies : UIController {
    public GameObject prefabCase;
    public GameObject prefabTrophy;

    public Sprite blackTrophy;

    public List<GameObject> cases = new List<GameObject>();
    public List<Sprite> trophies = new List<Sprite>();

    public UIControllerTrophies() { }

    public UIViewTrophies getView() {
        return base.getView() as UIViewTrophies;
    }

    override public void Start() {
        base.Start();
        // The layout is built on onAppIsReady, not here in Start.
        UIManager.Instance.onAppIsReady += onAppIsReady;
    }

    override public void OnDestroy() {
        base.OnDestroy();
        try {
            UIManager.Instance.onAppIsReady -= onAppIsReady;
        } catch (NullReferenceException) {

        }
    }

    private void onAppIsReady() {
        setupTrophies();
    }

    private void setupTrophies() {
        getView().trophies.Clear();
        GameObjectUtils.DestroyChildren(getView().containerTrophies.transform);
        cases.Clear();
        // Trophies per case, in order: 3, 6, 4, 4, 6 and 4, 27 in all.
        List<int> nbsPerSegment = new List<int>{3, 6, 4, 4, 6, 4};
        int iSegment = 0;
        int nbs = 0;
        int trophyCounter = 0;
        for (int i=0; i<AchievementConfig.achievements.Count; i++) {
            if (nbs == 0) { //create case
                GameObject go = GameObject.Instantiate(prefabCase);
                go.transform.SetParent(getView().containerTrophies.transform);
                // Cases stack downwards 174 units apart from -162: case 0 sits at -162, case 1 at
                // -336 and case 2 at -510.
                go.transform.localPosition = new Vector3(0, -162+cases.Count*-174, 0);
                go.transform.localScale = Vector3.one;
                cases.Add(go);
            }

            GameObject trophy = GameObject.Instantiate(prefabTrophy);
            trophy.transform.SetParent(cases[cases.Count-1].transform);
            float xStart = -220;
            // Sockets run left to right 90 apart from -220; in a case of 6 the x values are -220,
            // -130, -40, 50, 140 and 230.
            xStart += 90*trophyCounter;
            trophy.transform.localPosition = new Vector3(xStart, 0, 0);
            trophy.transform.localScale = Vector3.one;
            getView().trophies.Add(trophy.GetComponent<UIViewTrophiesSocle>());

            nbs++;
            trophyCounter++;
            // Once a case holds its segment count, the counters reset, so the next achievement
            // opens a new case.
            if (nbs >= nbsPerSegment[iSegment]) {
                nbs = 0;
                iSegment++;
                trophyCounter = 0;
            }
        }
    }

    override public void refresh() {
        base.refresh();
    }

    public Sprite getTrophyByName(string achievementClass) {
        AchievementObject achievement = AchievementConfig.getAchievement(achievementClass);
        foreach(Sprite trophy in trophies) {
            // The achievement's unlocked image name is compared with each sprite name, and the
            // first match wins.
            if (achievement.imgUnlocked == trophy.name) {
                return trophy;
            }
        }
        return blackTrophy;
    }
}
