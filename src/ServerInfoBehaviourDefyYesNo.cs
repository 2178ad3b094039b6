/// <summary>
/// A challenge offer: yes and no, whose actions the caller sets.
/// </summary>
public class ServerInfoBehaviourDefyYesNo : ServerInfoBehaviour
{
	public ServerInfoBehaviourDefyYesNo() : base(null)
	{
		txtBtn1 = TextManager.GetText("error_popup_btn_yes");
		txtBtn2 = TextManager.GetText("error_popup_btn_no");
	}
}
