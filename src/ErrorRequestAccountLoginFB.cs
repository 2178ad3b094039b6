/*
 * Account-request error for social login: it sets a login title and reports all three of its
 * failure names, missing token, missing data and an account mismatch, with one shared failure
 * message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountLoginFB : ErrorRequestAccount
{
    #region Static
	public const string MISSING_TOKEN_FB = "MISSING_TOKEN_FB";
    public const string MISSING_DATA_FB = "MISSING_DATA_FB";
    public const string ACCOUNT_DOESNT_MATCH = "ACCOUNT_DOESNT_MATCH";

    public ErrorRequestAccountLoginFB() : base()
	{
	
	}

	public ErrorRequestAccountLoginFB(string _name) : base(_name)
	{
	
	}

	public ErrorRequestAccountLoginFB(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_login_fb_title");

        switch (name)
        {
            // The three cases fall through to one message, so the popup does not tell these causes
            // apart.
            case MISSING_TOKEN_FB:
            case MISSING_DATA_FB:
            case ACCOUNT_DOESNT_MATCH:
                message = TextManager.GetText("error_request_account_login_fb_fail");
                break;
        }
    }

    #endregion
}
