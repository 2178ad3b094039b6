/// <summary>
/// The action can't go on: one button gives it up and returns home.
/// </summary>
public class ServerInfoBehaviourCancel : ServerInfoBehaviour
{
	public ServerInfoBehaviourCancel(string _name) : base(_name)
	{
		txtBtn1 = TextManager.GetText("error_popup_btn_cancel");
		callbackBtn1 = goHome;
	}
}
