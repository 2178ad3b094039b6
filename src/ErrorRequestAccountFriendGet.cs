/*
 * Constructors only; setInfo, and with it the friend title and account messages, comes from
 * ErrorRequestAccountFriend.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountFriendGet : ErrorRequestAccountFriend
{
	public ErrorRequestAccountFriendGet() : base()
	{
	
	}

	public ErrorRequestAccountFriendGet(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountFriendGet(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
