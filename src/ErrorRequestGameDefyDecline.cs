/*
 * Challenge-decline error that keeps the game message and replaces the title with a localized
 * decline title.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameDefyDecline : ErrorRequestGame
{
	public ErrorRequestGameDefyDecline (){}
	public ErrorRequestGameDefyDecline(string _name):base(_name){}
	public ErrorRequestGameDefyDecline(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_defy_decline_title");
	}
}
