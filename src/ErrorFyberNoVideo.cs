/*
 * Error subtype reporting that no video is available: the popup uses the ad title, and the
 * NO_VIDEO name selects the localized no-video message, while other names leave the base message.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenveVik.Utils;

public class ErrorFyberNoVideo : Error
{
    public const string NO_VIDEO = "NO_VIDEO";

    public ErrorFyberNoVideo() : base()
	{
	
	}

	public ErrorFyberNoVideo(string _name) : base(_name)
	{

	}

	public ErrorFyberNoVideo(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{

	}

    protected override void setInfo()
    {
        base.setInfo();

        title = TextManager.GetText("popup_ad_title");

        switch (name)
        {
            case NO_VIDEO:
			message = TextManager.GetText("popup_ad_no_video");
			break;
		}
    }
}
