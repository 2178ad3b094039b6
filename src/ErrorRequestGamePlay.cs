/*
 * Base error for in-game play requests: it clears the title to an empty string and picks a
 * localized message by name for the play failures it knows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGamePlay : ErrorRequestGame
{
	public const string USER_CANT_PLAY = "USER_CANT_PLAY";
	public const string OPPONENT_GIVE_UP = "OPPONENT_GIVE_UP";
	public const string USER_NOT_IN_GAME = "USER_NOT_IN_GAME";
	public const string ROUND_TIME_UP = "ROUND_TIME_UP";
	public const string DEFY_NOT_AVAILABLE = "DEFY_NOT_AVAILABLE";

	public ErrorRequestGamePlay (){}
	public ErrorRequestGamePlay(string _name):base(_name){}
	public ErrorRequestGamePlay(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		// Subclasses such as the answer and category errors set their own title after this call.
		title = string.Empty;

		// USER_NOT_IN_GAME has no case and keeps the message from base.setInfo.
		switch (name)
		{
		case DEFY_NOT_AVAILABLE :
			message = TextManager.GetText ("error_request_game_defy_not_available");
			break;
		case USER_CANT_PLAY :
			message = TextManager.GetText ("error_request_game_play_cant_play");
			break;
		case OPPONENT_GIVE_UP :
			message = TextManager.GetText ("error_request_game_play_opponent_giveup");
			break;
		case ROUND_TIME_UP :
			message = TextManager.GetText ("error_request_game_play_round_time_up");
			break;
		}
	}
}
