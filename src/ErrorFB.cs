/*
 * Specializes ErrorAuth: its setInfo runs ErrorAuth's first, then swaps in its own title and, for
 * ERROR only, its own message, so CANCEL and NOT_INITIALISED keep ErrorAuth's text.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorFB : ErrorAuth
{
    public ErrorFB(string _name) : base(_name)
    {

    }

    public ErrorFB(string _name, Dictionary<string, object> _data) : base(_name, _data)
    {

    }

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_fb_title");

        switch (name)
        {
            case ERROR:
                message = TextManager.GetText("error_fb_error");
                break;
        }
    }
}
