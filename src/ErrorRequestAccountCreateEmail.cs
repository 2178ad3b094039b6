/*
 * Account-request error for email sign-up: setInfo sets a sign-up title and maps invalid email,
 * invalid password and an already registered email to their own localized messages.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountCreateEmail : ErrorRequestAccount
{
    #region Static
    public const string INVALID_EMAIL = "INVALID_EMAIL";
    public const string INVALID_PASSWORD = "INVALID_PASSWORD";
    public const string EMAIL_ALREADY_EXIST = "EMAIL_ALREADY_EXIST";

    public ErrorRequestAccountCreateEmail() : base()
	{
	
	}

	public ErrorRequestAccountCreateEmail(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountCreateEmail(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_create_email_title");

        // These three names are checked after ErrorRequestAccount's switch, so the account names
        // still produce their messages and only the title differs for them.
        switch (name)
        {
            case INVALID_EMAIL:
                message = TextManager.GetText("error_request_account_create_email_email");
                break;
            case INVALID_PASSWORD:
                message = TextManager.GetText("error_request_account_create_email_password");
                break;
            case EMAIL_ALREADY_EXIST:
                message = TextManager.GetText("error_request_account_create_email_exist");
                break;
        }
    }

    #endregion
}
