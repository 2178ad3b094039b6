using UnityEngine;

public static class GameObjectUtils
{
	/// <summary>
	/// Destroys every child object. As with any Destroy, they go at the end of the frame.
	/// </summary>
	public static void DestroyChildren(this Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
			Object.Destroy(parent.GetChild(i).gameObject);
	}
}
