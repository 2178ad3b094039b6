/*
 * Account-request error for purchases; its setInfo only calls the base version, so it shows the
 * account title and account messages unchanged.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountInApp : ErrorRequestAccount
{
	public ErrorRequestAccountInApp() : base()
	{
	
	}

	public ErrorRequestAccountInApp(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountInApp(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();
    }
}
