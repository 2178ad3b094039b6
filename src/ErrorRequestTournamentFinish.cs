/*
 * Tournament-finish error deriving directly from ErrorRequest; it sets the localized game title
 * and leaves the message as base.setInfo set it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournamentFinish : ErrorRequest
{
	public ErrorRequestTournamentFinish (){}
	public ErrorRequestTournamentFinish(string _name):base(_name){}
	public ErrorRequestTournamentFinish(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
