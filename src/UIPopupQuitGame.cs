/*
 * Confirms leaving the app: No closes the popup through the UI manager, and Quit calls
 * Application.Quit, which is ignored in the editor.
 */
using UnityEngine;

public class UIPopupQuitGame : UIPopup
{
    public override void refresh()
    {
        
    }

    public override System.Collections.IEnumerator begin()
    {
        yield return 0;
    }

    public void OnClickButtonNo()
    {
        Singleton<UIManager>.Instance.popupClose();
    }

    public void OnClickButtonQuit()
    {
        Application.Quit();
    }
}
