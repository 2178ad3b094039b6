/*
 * Error for accepting a challenge, with a fixed English title "Defy" and fixed English messages
 * instead of TextManager text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestGameDefyAccept : ErrorRequestGame
{
	public const string YOU_NO_SLOT_AVAILABLE = "YOU_NO_SLOT_AVAILABLE";
	public const string DEFY_NOT_AVAILABLE = "DEFY_NOT_AVAILABLE";
	public const string DEFY_CANCEL = "DEFY_CANCEL";

	public ErrorRequestGameDefyAccept (){}
	public ErrorRequestGameDefyAccept(string _name):base(_name){}
	public ErrorRequestGameDefyAccept(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = "Defy";

		switch (name)
		{
		case YOU_NO_SLOT_AVAILABLE :
			message = "You don't have empty slot";
			break;
		case DEFY_NOT_AVAILABLE :
		// DEFY_NOT_AVAILABLE falls through to DEFY_CANCEL, so both show the same message about the
		// opponent cancelling.
		case DEFY_CANCEL :
			message = "Defy cancel by your opponent";
			break;
		}
	}

	
}
