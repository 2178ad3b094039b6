/*
 * Error subtype for a redeem attempt without a code: the title is set to an empty string and the
 * EMPTY name selects the localized no-code message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorNoCode : Error
{
	public const string EMPTY = "EMPTY";

	public ErrorNoCode() : base()
	{
	
	}

	public ErrorNoCode(string _name) : base(_name)
	{

	}

	public ErrorNoCode(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = string.Empty;

        switch (name)
        {
        	case EMPTY:
				message = TextManager.GetText("error_redeem_nocode");
				break;

		}
    }
}
