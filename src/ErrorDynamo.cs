/*
 * Error subtype with one name, DYNAMO_ERROR; setInfo keeps the base result, then overrides the
 * title and, only for that name, the message with localized text.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorDynamo : Error
{
	public const string ERROR = "DYNAMO_ERROR";

	public ErrorDynamo(string _name) : base(_name)
	{

	}

	public ErrorDynamo(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_dynamo_title");

        switch (name)
        {
            case ERROR:
                message = TextManager.GetText("error_dynamo_error");
				break;
		}
    }
}
