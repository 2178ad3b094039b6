/*
 * Quest-validate error with no names or text of its own; each constructor passes its arguments
 * straight to ErrorRequestAccountQuest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAccountQuestValidate : ErrorRequestAccountQuest
{
	public ErrorRequestAccountQuestValidate(){}
	public ErrorRequestAccountQuestValidate(string _name):base(_name){}
	public ErrorRequestAccountQuestValidate(string _name , Dictionary<string,object> _data):base(_name , _data){}
}
