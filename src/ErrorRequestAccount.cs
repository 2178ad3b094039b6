/*
 * Base for account-request errors: setInfo runs ErrorRequest's version, sets the account title and
 * maps the four account name constants to messages. Subclasses call this first and then change the
 * title, add their own names, or both.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccount : ErrorRequest
{
    #region Static
	public const string MISSING_COGNITO_ID = "MISSING_COGNITO_ID";
    public const string MISSING_USER = "MISSING_USER";
    public const string NICKNAME_NEEDED = "NICKNAME_NEEDED";
    public const string NICKNAME_ALREADY_EXIST = "NICKNAME_ALREADY_EXIST";

	public ErrorRequestAccount() : base()
	{
	
	}

	public ErrorRequestAccount(string _name) : base(_name)
	{

	}

	public ErrorRequestAccount(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");

        // Names not listed here, such as those the subclasses define, keep the base message until
        // a subclass switch replaces it.
        switch (name)
        {
        	// Both missing-identity names fall through to one shared message.
        	case MISSING_COGNITO_ID:
        	case MISSING_USER:
				message = TextManager.GetText("error_request_account_missing_cognito");
				break;
            case NICKNAME_NEEDED:
                message = TextManager.GetText("error_request_account_nickname_needed");
                break;
            case NICKNAME_ALREADY_EXIST:
            	message = TextManager.GetText("error_request_account_nickname_exist");
                break;
        }
    }

    #endregion
}
