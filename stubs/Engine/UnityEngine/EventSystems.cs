// Stand-in for the Unity engine's UnityEngine.EventSystems event data (the swipe handlers read a pointer position).
namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData { }

	public class BaseEventData : AbstractEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
	}
}
