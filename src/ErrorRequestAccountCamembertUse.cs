/*
 * Declares only constructors, so setInfo comes from ErrorRequestAccount: the account title and
 * messages for the account names.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountCamembertUse : ErrorRequestAccount
{
	public ErrorRequestAccountCamembertUse() : base()
	{
	
	}

	public ErrorRequestAccountCamembertUse(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountCamembertUse(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
