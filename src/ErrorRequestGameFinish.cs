/*
 * Error for finishing a game: it sets a localized finish title and, only for GAME_NOT_FINISHED, a
 * localized message saying the game is not over.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameFinish : ErrorRequestGame
{
	public const string GAME_NOT_FINISHED = "GAME_NOT_FINISHED";

	public ErrorRequestGameFinish (){}
	public ErrorRequestGameFinish(string _name):base(_name){}
	public ErrorRequestGameFinish(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_finish_title");

		switch (name)
		{
		case GAME_NOT_FINISHED :
			message = TextManager.GetText ("error_request_game_finish_not_finished");
			break;
		}
	}

}
