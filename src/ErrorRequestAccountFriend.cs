/*
 * Account-request error for friend requests; it keeps the account messages and replaces the title
 * after base.setInfo, and the add, get and remove subtypes inherit that title.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountFriend : ErrorRequestAccount
{
	public ErrorRequestAccountFriend() : base()
	{
	
	}

	public ErrorRequestAccountFriend(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountFriend(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        // bypass error message "error_request_account_title"
        title = TextManager.GetText("error_request_account_friend_title");
    }
}
