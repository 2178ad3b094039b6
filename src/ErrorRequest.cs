using System.Collections.Generic;

/// <summary>
/// A server request error. Besides the server's names it covers the transport failures RestRequest
/// raises itself.
/// </summary>
public class ErrorRequest : Error
{
	public const string WWW_FAIL = "WWW_FAIL";
	public const string REQUEST_FAILED = "REQUEST_FAILED";
	public const string MAINTENANCE = "MAINTENANCE";

	public ErrorRequest() : base()
	{
	}

	public ErrorRequest(string _name) : base(_name)
	{
	}

	public ErrorRequest(string _name, Dictionary<string, object> _data) : base(_name, _data)
	{
	}

	protected override void setInfo()
	{
		base.setInfo();

		title = TextManager.GetText("error_request_title");

		switch (name)
		{
			case WWW_FAIL:
				message = TextManager.GetText("error_request_www_fail");
				break;
			case REQUEST_FAILED:
				message = TextManager.GetText("error_request_failed");
				break;
			case MAINTENANCE:
				message = TextManager.GetText("error_request_maintenance");
				break;
		}
	}
}
