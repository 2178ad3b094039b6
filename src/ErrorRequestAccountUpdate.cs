/*
 * Constructors only, so its setInfo is ErrorRequestAccount's: account title and account messages.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountUpdate : ErrorRequestAccount
{
	public ErrorRequestAccountUpdate() : base()
	{
	
	}

	public ErrorRequestAccountUpdate(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountUpdate(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}
}
