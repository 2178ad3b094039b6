/*
 * Credits popup whose OK button closes it and whose other buttons open external web pages through
 * Application.OpenURL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using Tweening = DG.Tweening;

public class UIPopupCredits : UIPopup {


    public override void refresh()
    {
        
    }

    public override IEnumerator begin()
    {
        yield return 0;
    }

    public void OnClickBtnOK()
    {
        Singleton<UIManager>.Instance.popupClose();
    }

    public void OpenQuatetroWebsite()
    {
        // Contains matches "de" anywhere in the current user's profile language string, which
        // picks the first address; any other value opens the second.
        if (Singleton<UserManager>.Instance.currentUser.profile.getLanguage().Contains("de")) { 
            Application.OpenURL("http://publisher.example/de");
        }
        else { 
            Application.OpenURL("http://publisher.example/");
        }
    }

    public void OpenTinyWebsite()
    {
        Application.OpenURL("http://studio-one.example/");
    }

    public void OpenBulwarkWebsite()
    {
        Application.OpenURL("http://studio-two.example/");
    }
}
