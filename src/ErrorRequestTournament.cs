/*
 * Tournament request error that reuses the localized game title key and keeps the base message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournament : ErrorRequest
{
	public ErrorRequestTournament (){}
	public ErrorRequestTournament(string _name):base(_name){}
	public ErrorRequestTournament(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
