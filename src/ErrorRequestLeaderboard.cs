/*
 * Base error for leaderboard requests: it keeps the base message and sets a localized leaderboard
 * title.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestLeaderboard : ErrorRequest
{
	public const string MISSING_LEADERBOARD_TYPE = "MISSING_LEADERBOARD_TYPE";

	public ErrorRequestLeaderboard (){}
	public ErrorRequestLeaderboard(string _name):base(_name){}
	public ErrorRequestLeaderboard(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_leaderboard_title");
	}
	
}
