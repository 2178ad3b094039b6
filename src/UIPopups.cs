/*
 * Keeps a registry of the UIPopup components under this object, gathered once in Start (inactive
 * ones included) with duplicates skipped. preload activates every registered popup and hideAll
 * deactivates them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UIPopups : MonoBehaviour
{
    List<UIPopup> popups = new List<UIPopup>();

    #region INIT
    void Start () {

        foreach(UIPopup popup in GetComponentsInChildren<UIPopup>(true)) {
            if(popups.Contains(popup) == false) {
                popups.Add(popup);
            }
        }
    }

    public void preload() {
        foreach(UIPopup popup in popups) {
            popup.gameObject.SetActive(true);
        }
    }

    #endregion

    #region HIDE
    public void hideAll() {
        foreach(UIPopup popup in popups) {
            popup.gameObject.SetActive(false);
        }
    }
    #endregion

    #region DISPLAY
    /// <summary>
    /// Returns the first popup whose id matches. An unknown id falls back to the UIGENERIC popup,
    /// and null is returned only if neither exists.
    /// </summary>
    public UIPopup getPopup(UIManager.UIPOPUP value) {

        foreach(UIPopup popup in popups) {
            if(popup.id == value) {
                return popup;
            }
        }
        foreach(UIPopup popup in popups) {
            if(popup.id == UIManager.UIPOPUP.UIGENERIC) {
                return popup;
            }
        }

        return null;
    }
    #endregion
}
