/*
 * Account-request error for jokers: the account messages stay and the title becomes the joker
 * title, which the buy, limit-upgrade and use subtypes inherit by not setting their own.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountJoker : ErrorRequestAccount
{
	public ErrorRequestAccountJoker() : base()
	{
	
	}

	public ErrorRequestAccountJoker(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountJoker(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        // bypass error message "error_request_account_title"
        title = TextManager.GetText("error_request_account_joker_title");
    }
}
