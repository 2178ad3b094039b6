/*
 * Error for answering questions in a game: it sets its own localized title and a localized message
 * for GAME_EXPIRED.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameAnswerQuestions : ErrorRequestGamePlay
{
	public const string MISSING_ANSWERS = "MISSING_ANSWERS";
	public const string GAME_EXPIRED = "GAME_EXPIRED";

	public ErrorRequestGameAnswerQuestions (){}
	public ErrorRequestGameAnswerQuestions(string _name):base(_name){}
	public ErrorRequestGameAnswerQuestions(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_play_answer_title");

		// MISSING_ANSWERS has no case and keeps the message chosen by ErrorRequestGamePlay or its
		// bases.
		switch (name)
		{
		case GAME_EXPIRED :
			message = TextManager.GetText ("error_request_game_play_answer_expire");
			break;

		}


	}
	
}
