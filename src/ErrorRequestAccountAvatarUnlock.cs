/*
 * Adds no behaviour: as an ErrorRequestAccountAvatar it gets the avatar title and the account
 * message mapping through the inherited setInfo.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountAvatarUnlock : ErrorRequestAccountAvatar
{
	public ErrorRequestAccountAvatarUnlock() : base()
	{
	
	}

	public ErrorRequestAccountAvatarUnlock(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountAvatarUnlock(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
