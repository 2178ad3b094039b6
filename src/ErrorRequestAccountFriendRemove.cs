/*
 * Declares only constructors, so its popup uses the friend title and account messages set by
 * ErrorRequestAccountFriend's setInfo.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountFriendRemove : ErrorRequestAccountFriend
{
	public ErrorRequestAccountFriendRemove() : base()
	{
	
	}

	public ErrorRequestAccountFriendRemove(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountFriendRemove(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
