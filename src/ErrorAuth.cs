/*
 * Maps three auth failure names to localized popup text: setInfo lets the base class fill in
 * first, then replaces the title and picks a message by name.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorAuth : Error
{
    public const string ERROR = @"ERROR";
	public const string CANCEL = @"CANCEL";
    public const string NOT_INITIALISED = @"NOT_INITIALISED";

    public ErrorAuth(string _name) : base(_name)
    {

    }

    public ErrorAuth(string _name, Dictionary<string, object> _data) : base(_name, _data)
    {

    }

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_auth_title");

        // A name other than the three constants keeps whatever message base.setInfo produced;
        // ErrorFB relies on these cases for CANCEL and NOT_INITIALISED.
        switch (name)
        {
            case ERROR:
                message = TextManager.GetText("error_auth_error");
                break;
			case CANCEL:
				message = TextManager.GetText("error_auth_cancel");
				break;
            case NOT_INITIALISED:
                message = TextManager.GetText("error_auth_not_initialised");
                break;
        }
    }
}
