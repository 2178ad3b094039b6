/*
 * Error for choosing a tournament start category; it derives straight from ErrorRequest, sets the
 * localized game title key and keeps the base message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestTournamentStartSelectFavoriteCategory : ErrorRequest
{
	public ErrorRequestTournamentStartSelectFavoriteCategory (){}
	public ErrorRequestTournamentStartSelectFavoriteCategory(string _name):base(_name){}
	public ErrorRequestTournamentStartSelectFavoriteCategory(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_title");
	}
}
