/*
 * Error for a quest-cancel account request: it keeps the text base.setInfo sets for account errors
 * and swaps in a localized message only when the name is CANT_CANCEL_QUEST.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAccountQuestCancel : ErrorRequestAccount
{
	public const string MISSING_QUEST_CLASS = "MISSING_QUEST_CLASS";
	public const string CANT_CANCEL_QUEST = "CANT_CANCEL_QUEST";

	public ErrorRequestAccountQuestCancel(){}
	public ErrorRequestAccountQuestCancel(string _name):base(_name){}
	public ErrorRequestAccountQuestCancel(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		// MISSING_QUEST_CLASS has no case, so it shows the message base.setInfo set.
		switch (name)
		{
		case CANT_CANCEL_QUEST :
			message = TextManager.GetText ("error_request_account_quest_cancel_cant_cancel");
			break;

		}
	}

}
