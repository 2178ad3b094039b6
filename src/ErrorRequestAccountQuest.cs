/*
 * Account-request error whose setInfo keeps the account messages and sets the title to the literal
 * string "Quest" rather than a localized text.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountQuest : ErrorRequestAccount
{
	public ErrorRequestAccountQuest() : base()
	{
	
	}

	public ErrorRequestAccountQuest(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountQuest(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = "Quest";
    }
}
