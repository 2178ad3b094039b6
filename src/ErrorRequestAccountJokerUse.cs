/*
 * Joker-use error for when no joker is available; it keeps the joker title and, for
 * JOKER_NOT_AVAILABLE, sets a fixed English message instead of looking one up in TextManager.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountJokerUse : ErrorRequestAccountJoker
{
    #region Static
    public const string JOKER_NOT_AVAILABLE = "JOKER_NOT_AVAILABLE";
	
	public ErrorRequestAccountJokerUse() : base()
	{
	
	}

	public ErrorRequestAccountJokerUse(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountJokerUse(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        switch (name)
        {
        	case JOKER_NOT_AVAILABLE:
				message = "You don't have jokers";
				break;
		}
    }

    #endregion
}
