/*
 * Account-request error for email login: setInfo sets a login title and maps missing email,
 * missing password and a wrong login-password pair to three localized messages.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountLoginEmail : ErrorRequestAccount
{
    #region Static
    public const string MISSING_EMAIL = "MISSING_EMAIL";
    public const string MISSING_PASSWORD = "MISSING_PASSWORD";
    public const string INVALID_LOGIN_OR_PASSWORD = "INVALID_LOGIN_OR_PASSWORD";

    public ErrorRequestAccountLoginEmail() : base()
	{
	
	}

	public ErrorRequestAccountLoginEmail(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountLoginEmail(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_login_email_title");

        // As in the other subclasses, this switch runs after ErrorRequestAccount's, so account
        // names such as NICKNAME_NEEDED keep their account message under this login title.
        switch (name)
        {
            case MISSING_EMAIL:
                message = TextManager.GetText("error_request_account_login_email_email");
                break;
            case MISSING_PASSWORD:
                message = TextManager.GetText("error_request_account_login_email_password");
                break;
            case INVALID_LOGIN_OR_PASSWORD:
                message = TextManager.GetText("error_request_account_login_email_invalid_input");
                break;
        }
    }

    #endregion
}
