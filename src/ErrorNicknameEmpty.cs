/*
 * Error subtype for an empty nickname: it reuses the account-request title and, for the EMPTY
 * name, shows the localized empty-nickname message; any other name keeps the base message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorNicknameEmpty : Error
{
	public const string EMPTY = "EMPTY";

	public ErrorNicknameEmpty() : base()
	{
	
	}

	public ErrorNicknameEmpty(string _name) : base(_name)
	{

	}

	public ErrorNicknameEmpty(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_title");

        switch (name)
        {
        	case EMPTY:
				message = TextManager.GetText("error_account_nickname_empty");
				break;

		}
    }
}
