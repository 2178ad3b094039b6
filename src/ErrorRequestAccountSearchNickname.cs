/*
 * Error for a nickname search: it always uses a search-specific localized title and picks the
 * message by name, for a user not found or a missing nickname.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAccountSearchNickname : ErrorRequestAccount
{
	public const string USER_NOT_FOUND = "USER_NOT_FOUND";
	public const string MISSING_NICKNAME = "MISSING_NICKNAME";

	public ErrorRequestAccountSearchNickname (){}
	public ErrorRequestAccountSearchNickname(string _name):base(_name){}
	public ErrorRequestAccountSearchNickname(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_account_search_nickname_title");

		// Any other name keeps the message from base.setInfo; only the title changes.
		switch (name)
		{
		case USER_NOT_FOUND :
			message = TextManager.GetText ("error_request_account_search_nickname_not_found");
			break;
		case MISSING_NICKNAME :
			message = TextManager.GetText ("error_request_account_search_nickname_nickname");
			break;
			
		}
	}
}
