/// <summary>
/// Holds whether the screens still owe the server a refresh (set after a login or a played round);
/// the screen that sends the refresh request clears it.
/// </summary>
public class QuizEngineManager : Singleton<QuizEngineManager>
{
	public bool needDispatchRefresh = false;

	public void dispatchRequestDone()
	{
		needDispatchRefresh = false;
	}
}
