/*
 * Error subtype for mismatched password entries: it shares the account-request title with
 * ErrorRequestAccount and, for MUST_MATCH only, sets the localized mismatch message on top of what
 * base.setInfo left.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorPasswordMustMatch : Error
{
	public const string MUST_MATCH = "MUST_MATCH";

	public ErrorPasswordMustMatch() : base()
	{
	
	}

	public ErrorPasswordMustMatch(string _name) : base(_name)
	{

	}

	public ErrorPasswordMustMatch(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");

        switch (name)
        {
        	case MUST_MATCH:
				message = TextManager.GetText("error_account_password_mismatch");
				break;

		}
    }
}
