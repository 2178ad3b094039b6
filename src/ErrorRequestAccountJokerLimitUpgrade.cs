/*
 * Joker limit-upgrade error: under the inherited joker title it maps not-enough-gold and
 * limit-reached to upgrade-specific messages.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorRequestAccountJokerLimitUpgrade : ErrorRequestAccountJoker
{
    #region Static
    /// <summary>
    /// These values equal ErrorRequestAccountJokerBuy's constants, so a name string alone does not
    /// tell the two errors apart; the class instantiated picks the message.
    /// </summary>
    public const string JOKER_NOT_ENOUGH_GOLD = "JOKER_NOT_ENOUGH_GOLD";
    public const string JOKER_LIMIT = "JOKER_LIMIT";
	
	public ErrorRequestAccountJokerLimitUpgrade() : base()
	{
	
	}

	public ErrorRequestAccountJokerLimitUpgrade(string _name) : base(_name)
	{

	}

	public ErrorRequestAccountJokerLimitUpgrade(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        switch (name)
        {
        	case JOKER_NOT_ENOUGH_GOLD:
				message = TextManager.GetText("error_request_account_joker_limit_upgrade_gold");
				break;
        	case JOKER_LIMIT:
				message = TextManager.GetText("error_request_account_joker_limit_upgrade_max");
				break;
        }
    }

    #endregion
}
