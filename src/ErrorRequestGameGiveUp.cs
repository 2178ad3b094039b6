/*
 * Error for giving up a game: it sets a localized give-up title and a localized message only when
 * the game is already finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameGiveUp : ErrorRequestGame
{
	public const string GAME_ALREADY_FINISHED = "GAME_ALREADY_FINISHED";

	public ErrorRequestGameGiveUp (){}
	public ErrorRequestGameGiveUp(string _name):base(_name){}
	public ErrorRequestGameGiveUp(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_giveup_title");

		switch (name)
		{
		case GAME_ALREADY_FINISHED :
			message = TextManager.GetText ("error_request_game_giveup_already_finished");
			break;
		}
	}

}
