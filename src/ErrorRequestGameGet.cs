/*
 * Error for fetching a game: only the title changes to a localized get title; MISSING_PARAMETERS
 * has no message of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameGet : ErrorRequestGame
{
	public const string MISSING_PARAMETERS = "MISSING_PARAMETERS";

	public ErrorRequestGameGet (){}
	public ErrorRequestGameGet(string _name):base(_name){}
	public ErrorRequestGameGet(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_get_title");

	}
}
