/*
 * Constructors only; the inherited setInfo from ErrorRequestAccountAvatar supplies the avatar
 * title and the account-level messages.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountAvatarUpdate : ErrorRequestAccountAvatar
{
	public ErrorRequestAccountAvatarUpdate() : base()
	{
	
	}

	public ErrorRequestAccountAvatarUpdate(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountAvatarUpdate(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
