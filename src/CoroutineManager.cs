/// <summary>
/// Runs coroutines for objects that are not MonoBehaviours, such as RestRequest.
/// </summary>
public class CoroutineManager : Singleton<CoroutineManager>
{
}
