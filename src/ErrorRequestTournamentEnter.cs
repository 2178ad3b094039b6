/*
 * Tournament-enter error deriving from ErrorRequest that sets the localized game title and keeps
 * the base message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournamentEnter : ErrorRequest
{
	public ErrorRequestTournamentEnter (){}
	public ErrorRequestTournamentEnter(string _name):base(_name){}
	public ErrorRequestTournamentEnter(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
