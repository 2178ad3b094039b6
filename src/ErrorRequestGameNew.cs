/*
 * Error for starting a new game: it sets a localized new-game title and picks a localized message
 * by name for no free slot, double personality or an already sent challenge.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameNew : ErrorRequestGame
{
	public const string YOU_NO_SLOT_AVAILABLE = "YOU_NO_SLOT_AVAILABLE";
	public const string INVALID_OPPONENT = "INVALID_OPPONENT";
	public const string DOUBLE_PERSONALITY = "DOUBLE_PERSONALITY";
	public const string ALREADY_DEFIED = "ALREADY_DEFIED";

	public ErrorRequestGameNew (){}
	public ErrorRequestGameNew(string _name):base(_name){}
	public ErrorRequestGameNew(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_new_title");

		// INVALID_OPPONENT has no case, so it keeps the base message under the new-game title.
		switch (name)
		{
		case YOU_NO_SLOT_AVAILABLE :
			message = TextManager.GetText ("error_request_game_new_no_slot");
			break;
		case DOUBLE_PERSONALITY :
			message = TextManager.GetText ("error_request_game_new_double_pers");
			break;
		case ALREADY_DEFIED :
			message = TextManager.GetText ("error_request_game_new_already_defy");
			break;
		}
	}
}
