/*
 * Tournament end-finish error: it derives from ErrorRequest, not ErrorRequestTournament, and sets
 * the same game title key itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournamentEndFinish : ErrorRequest
{
	public ErrorRequestTournamentEndFinish (){}
	public ErrorRequestTournamentEndFinish(string _name):base(_name){}
	public ErrorRequestTournamentEndFinish(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
