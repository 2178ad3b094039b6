/*
 * Marks the game list as the screen to go back to whenever the settings screen begins.
 */
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UIControllerSettings : UIController {
    public UIControllerSettings() { }

    override public void begin() {
        UIManager.Instance.previousContent = UIManager.UIMENU.UIGAMELIST;
    }

    public void setSound(bool sound) {
    }

    public void setLanguage(string language) {
    }
}
