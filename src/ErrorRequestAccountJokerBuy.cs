/*
 * Joker purchase error: it keeps the inherited joker title and adds messages for not having enough
 * gold and for having reached the joker limit.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountJokerBuy : ErrorRequestAccountJoker
{
    #region Static
    public const string JOKER_NOT_ENOUGH_GOLD = "JOKER_NOT_ENOUGH_GOLD";
    public const string JOKER_LIMIT = "JOKER_LIMIT";

    public ErrorRequestAccountJokerBuy() : base()
	{
	
	}

	public ErrorRequestAccountJokerBuy(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountJokerBuy(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        // The same two name strings appear in ErrorRequestAccountJokerLimitUpgrade with other
        // message keys, so the class chosen, not the name, decides the text.
        switch (name)
        {
            case JOKER_NOT_ENOUGH_GOLD:
                message = TextManager.GetText("error_request_account_joker_buy_gold");
                break;
            case JOKER_LIMIT:
                message = TextManager.GetText("error_request_account_joker_buy_max");
                break;
        }
    }

    #endregion
}
