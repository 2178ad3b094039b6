/// <summary>
/// One OK button that only closes the message, or also the open popup.
/// </summary>
public class ServerInfoBehaviourOk : ServerInfoBehaviour
{
	public ServerInfoBehaviourOk() : this(null, false)
	{
	}

	public ServerInfoBehaviourOk(string _name, bool _closePopup) : base(_name)
	{
		txtBtn1 = TextManager.GetText("error_popup_btn_ok");
		if (_closePopup)
		{
			callbackBtn1 = () => Singleton<UIManager>.Instance.popupClose();
		}
	}
}
