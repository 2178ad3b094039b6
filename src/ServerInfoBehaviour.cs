/// <summary>
/// What the server-info canvas offers for one error: the error name it answers (none: every other
/// name), the button labels (no second label: one button) and what each button does once the
/// canvas hides.
/// </summary>
public abstract class ServerInfoBehaviour
{
	public string name;
	public string txtBtn1;
	public string txtBtn2;
	public System.Action callbackBtn1;
	public System.Action callbackBtn2;
	/// The failed task, set by CanvasServerInfo.setTaskEvent.
	public Task task;

	protected ServerInfoBehaviour(string _name)
	{
		name = _name;
	}

	public ServerInfoBehaviour setTxtBtn1(string _txt)
	{
		txtBtn1 = _txt;
		return this;
	}

	/// Leaves for the home screen, which asks the server for the games again when it opens.
	protected static void goHome()
	{
		Singleton<QuizEngineManager>.Instance.needDispatchRefresh = true;
		Singleton<UIManager>.Instance.goToHome();
	}
}
