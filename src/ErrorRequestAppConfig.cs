/*
 * App-config request error that adds nothing; its constructors forward straight to ErrorRequest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAppConfig : ErrorRequest
{
	public ErrorRequestAppConfig(){}
	public ErrorRequestAppConfig(string _name):base(_name){}
	public ErrorRequestAppConfig(string _name , Dictionary<string,object> _data):base(_name , _data){}
}
