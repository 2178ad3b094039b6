/// <summary>
/// For any error: OK also closes the popup that sent the request.
/// </summary>
public class ServerInfoBehaviourOkClosePopup : ServerInfoBehaviourOk
{
	public ServerInfoBehaviourOkClosePopup() : base(null, true)
	{
	}
}
