/*
 * Account-request error for ad rewards: it keeps ErrorRequestAccount's name-to-message mapping and
 * only replaces the title, which has to come after base.setInfo so the account title is
 * overwritten.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountAds : ErrorRequestAccount
{
	public ErrorRequestAccountAds() : base()
	{
	
	}

	public ErrorRequestAccountAds(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountAds(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        // bypass error message "error_request_account_title"
        title = TextManager.GetText("error_request_account_ads_reward_title");
    }
}
