/*
 * Account-request error for avatar requests; setInfo keeps the account message mapping and
 * replaces the title afterwards, and the unlock and update subtypes inherit this title.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountAvatar : ErrorRequestAccount
{
	public ErrorRequestAccountAvatar() : base()
	{
	
	}

	public ErrorRequestAccountAvatar(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountAvatar(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();
        title = TextManager.GetText("error_request_account_avatar_title");
    }
}
