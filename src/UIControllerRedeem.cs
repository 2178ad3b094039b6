/*
 * Keeps the redeem view in step with the user: every onUpdateUser event from UserManager refreshes
 * the view while this controller exists.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UIControllerRedeem : UIController {
    public UIControllerRedeem() { }

    public UIViewRedeem getView() {
        return base.getView() as UIViewRedeem;
    }

    void Start() {
        // Removing before adding keeps the handler attached at most once.
        UserManager.Instance.onUpdateUser -= onUpdateUser;
        UserManager.Instance.onUpdateUser += onUpdateUser;
    }

    void OnDestroy() {
        try {
            UserManager.Instance.onUpdateUser -= onUpdateUser;
        } catch (NullReferenceException) { }
    }

    void onUpdateUser() {
        getView().refresh();
    }

    override public void begin() {

    }
}
