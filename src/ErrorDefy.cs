/*
 * Error subtype for the DEFY name: setInfo sets a localized title and builds the message by
 * passing a localized template and the error's nickname string to StringUtils.Format.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorDefy : Error
{
	public const string DEFY = "DEFY";

	public ErrorDefy() : base()
	{
	
	}

	public ErrorDefy(string _name) : base(_name)
	{

	}

	public ErrorDefy(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_defy_title");

        switch (name)
        {
        	case DEFY:
				message = StringUtils.Format(TextManager.GetText("error_defy_defy"), getString("nickname"));
				break;
		}
    }
}
