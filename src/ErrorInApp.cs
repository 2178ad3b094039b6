/*
 * Error subtype for in-app purchase and restore outcomes whose names cover success as well as
 * failure, so its popup text also reports a completed purchase or restore.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorInApp : Error
{
	public const string RESTORE_FAILED = "RESTORE_FAILED";
	public const string RESTORE_SUCCEEDED = "RESTORE_SUCCEEDED";
	public const string PURCHASE_FAILED = "PURCHASE_FAILED";
	public const string PURCHASE_SUCCEEDED = "PURCHASE_SUCCEEDED";

	public ErrorInApp() : base()
	{
	
	}

	public ErrorInApp(string _name) : base(_name)
	{

	}

	public ErrorInApp(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("error_popup_inapp_title");

        // Each of the four names has its own message key under one shared title; a name not listed
        // keeps the message base.setInfo left.
        switch (name)
        {
        	case RESTORE_FAILED:
				message = TextManager.GetText("error_popup_inapp_restore_failed");
				break;
        	case RESTORE_SUCCEEDED:
                message = TextManager.GetText("error_popup_inapp_restore_succeeded");
                break;
            case PURCHASE_FAILED:
                message = TextManager.GetText("error_popup_inapp_purchase_failed");
                break;
            case PURCHASE_SUCCEEDED:
                message = TextManager.GetText("error_popup_inapp_purchase_succeeded");
                break;
        }
    }
}
