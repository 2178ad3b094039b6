/*
 * Error for answering tournament questions; it derives straight from ErrorRequest, sets the
 * localized game title and keeps the base message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournamentPlayAnswerQuestions : ErrorRequest
{
	public ErrorRequestTournamentPlayAnswerQuestions (){}
	public ErrorRequestTournamentPlayAnswerQuestions(string _name):base(_name){}
	public ErrorRequestTournamentPlayAnswerQuestions(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
	
}
