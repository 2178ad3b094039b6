/*
 * Error subtype with one name, SNS_ERROR; setInfo keeps the base result and then sets a localized
 * title and, for that name, a localized message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorSNS : Error
{
	public const string ERROR = "SNS_ERROR";

	public ErrorSNS(string _name) : base(_name)
	{

	}

	public ErrorSNS(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_sns_title");

        switch (name)
        {
            case ERROR:
                message = TextManager.GetText("error_sns_error");
				break;
		}
    }
}
