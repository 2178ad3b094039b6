/*
 * Base error for game requests: it keeps the message from ErrorRequest and sets a localized game
 * title that subclasses may replace after calling base.setInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGame : ErrorRequest
{
	/// <summary>
	/// These names get no special text here, so they show the base message under the game title.
	/// </summary>
	public const string MISSING_COGNITO_ID = "MISSING_COGNITO_ID";
	public const string MISSING_GAME_ID = "MISSING_GAME_ID";
	public const string MISSING_USER = "MISSING_USER";
	public const string MISSING_GAME = "MISSING_GAME";

	public ErrorRequestGame (){}
	public ErrorRequestGame(string _name):base(_name){}
	public ErrorRequestGame(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
