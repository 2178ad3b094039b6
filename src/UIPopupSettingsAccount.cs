/*
 * Account settings popup. refresh loads the current user's nickname and email and clears both
 * password fields. Submit validates the input, builds a dictionary holding only the changed
 * fields, sends it through UserManager.update and hands the task to the server info canvas, which
 * reports progress and errors with an OK button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupSettingsAccount : UIPopup
{
    public InputField inputNickname;
    public InputField inputEmail;
    public InputField inputPassword;
    public InputField inputPasswordVerify;

    public override void refresh()
    {
        base.refresh();
        inputNickname.text = Singleton<UserManager>.Instance.currentUser.getNickname();
        inputEmail.text = Singleton<UserManager>.Instance.currentUser.getEmail();
        inputPassword.text = string.Empty;
        inputPasswordVerify.text = string.Empty;
    }

    public void onClickBtnSubmit()
    {
        // An empty nickname or mismatched passwords show an error and stop before any request is
        // built.
        if (inputNickname.text == string.Empty)
        {
            Singleton<CanvasManager>.Instance.canvasServerInfo.showError(new ErrorNicknameEmpty("EMPTY"), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
            return;
        }

        // Two empty password fields compare equal and pass this check.
        if (inputPasswordVerify.text != inputPassword.text)
        {
            Singleton<CanvasManager>.Instance.canvasServerInfo.showError(new ErrorPasswordMustMatch("MUST_MATCH"), new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
            return;
        }

        Dictionary<string, string> data = new Dictionary<string, string>();
        if (Singleton<UserManager>.Instance.currentUser.getNickname() != inputNickname.text)
        {
            data.Add("nickname", inputNickname.text);
        }

        if (inputEmail.text != string.Empty && Singleton<UserManager>.Instance.currentUser.getEmail() != inputEmail.text)
        {
        }

        // An empty password field means keep the current password, so none is sent.
        if (inputPassword.text != string.Empty)
        {
            data.Add("password", inputPassword.text);
        }

        // The request is sent even when data is empty, for example when nothing changed.
        TaskAccountUpdate task = Singleton<UserManager>.Instance.update(data);

        task.onTaskSucceeded += delegate(Task obj)
        {
            // On success a non-empty new password is stored in PlayerPrefs under the
            // AUTH_MAIL_PASSWORD key, then the popup closes.
            if (this.inputPassword.text != string.Empty)
                PlayerPrefs.SetString(GeneralConfig.getPlayerPrefsKey("AUTH_MAIL_PASSWORD"), this.inputPassword.text);
            OnClickBtnOK();
        };

        task.onTaskFailed += delegate(Task sender, Error error)
        {
        };

        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
    }
}
