/// <summary>
/// For any error: retry sends the failed task again; cancel returns home.
/// </summary>
public class ServerInfoBehaviourRetryCancelHome : ServerInfoBehaviour
{
	public ServerInfoBehaviourRetryCancelHome() : base(null)
	{
		txtBtn1 = TextManager.GetText("error_popup_btn_retry");
		callbackBtn1 = () => task.execute();
		txtBtn2 = TextManager.GetText("error_popup_btn_cancel");
		callbackBtn2 = goHome;
	}
}
