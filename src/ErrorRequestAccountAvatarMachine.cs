/*
 * Account-request error for the avatar machine: after the account step it sets its own title and
 * adds GIFT_MACHINE_NOT_ENOUGH_GOLD with a localized not-enough-gold message, while account names
 * still get their messages from the base class.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountAvatarMachine : ErrorRequestAccount
{
    #region Static
    public const string GIFT_MACHINE_NOT_ENOUGH_GOLD = "GIFT_MACHINE_NOT_ENOUGH_GOLD";

    public ErrorRequestAccountAvatarMachine() : base()
    {

    }

	public ErrorRequestAccountAvatarMachine(string _name) : base(_name)
	{

	}

    public ErrorRequestAccountAvatarMachine(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_request_account_avatar_machine_title");

        switch (name)
        {
        	case GIFT_MACHINE_NOT_ENOUGH_GOLD:
				message = TextManager.GetText("error_request_account_avatar_machine_not_gold");
				break;
        }
    }

    #endregion
}
