/*
 * Error subtype with a single name, COGNITO_ERROR: setInfo runs the base step, then sets a
 * localized title and, for that name only, a localized message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorCognito : Error
{
    public const string ERROR = "COGNITO_ERROR";

    public ErrorCognito(string _name) : base(_name)
    {

    }

    public ErrorCognito(string _name, Dictionary<string, object> _data) : base(_name, _data)
    {

    }

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_cognito_title");

        switch (name)
        {
            case ERROR:
                message = TextManager.GetText("error_cognito_error");
                break;
        }
    }
}
