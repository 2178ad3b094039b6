/*
 * Account-request error that keeps the account messages but replaces the title with the text under
 * the voucher title key after base.setInfo.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountPush : ErrorRequestAccount
{
	public ErrorRequestAccountPush() : base()
	{
	
	}

	public ErrorRequestAccountPush(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountPush(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_voucher_title");
    }
}
