/*
 * Account-refresh error with no text of its own; each constructor forwards its arguments unchanged
 * to ErrorRequestAccount.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAccountRefresh : ErrorRequestAccount
{
	public ErrorRequestAccountRefresh (){}
	public ErrorRequestAccountRefresh(string _name):base(_name){}
	public ErrorRequestAccountRefresh(string _name , Dictionary<string,object> _data):base(_name , _data){}
}
