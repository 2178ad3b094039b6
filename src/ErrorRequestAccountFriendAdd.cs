/*
 * Friend-add error: it sets no title, so the friend title from ErrorRequestAccountFriend stays,
 * and it adds messages for adding oneself and for a player already in the friend list.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountFriendAdd : ErrorRequestAccountFriend
{
    #region Static
    public const string FRIEND_CANT_ADD_MYSELF = "FRIEND_CANT_ADD_MYSELF";
    public const string FRIEND_ALREADY_IN_FRIENDLIST = "FRIEND_ALREADY_IN_FRIENDLIST";

	public ErrorRequestAccountFriendAdd() : base()
	{
	
	}

	public ErrorRequestAccountFriendAdd(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountFriendAdd(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        // This runs after every base switch, so these two names are the only ones whose message
        // this class decides.
        switch (name)
        {
        	case FRIEND_CANT_ADD_MYSELF:
				message = TextManager.GetText("error_request_account_friend_add_cant_myself");
				break;
        	case FRIEND_ALREADY_IN_FRIENDLIST:
				message = TextManager.GetText("error_request_account_friend_add_exist");
				break;
        }
    }

    #endregion
}
